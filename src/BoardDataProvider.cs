/*
 * Loads two lists of solvable grids, one for 2x2 and one for 3x3 boards, from resources at Start
 * and returns a random one on request. The serializer chosen in the inspector decides which helper
 * reads the files, and its name is also appended to the resource name. GetRandomGrid returns null
 * until both loads have produced lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt2D
{
    public class BoardDataProvider : Singleton<BoardDataProvider>
    {
        [SerializeField] private SerializerType serializerType;
        [SerializeField] private string saveFileName2x2 = "2x2";
        [SerializeField] private string saveFileName3x3 = "3x3";
        
        private List<Grid> allSolvable2x2Grids;
        private List<Grid> allSolvable3x3Grids;
        private ISerializeHelper serializeHelper;

        private enum SerializerType
        {
            json,
            xml,
            binary
        }


        [ContextMenu("")]
        private void Test()
        {
            Debug.Log("2x2 :" + allSolvable2x2Grids.Count);
            Debug.Log("3x3 :" + allSolvable3x3Grids.Count);
        }
        
        // Start is called before the first frame update
        protected virtual void Start()
        {
            serializeHelper = GetSerializeHelper();
            if (serializeHelper == null)
            {
                Debug.LogError("Couldn't find a serialize type.");
                return;
            }

            try
            {
                // The enum's name is concatenated, so with json selected and the default names the
                // files looked up are "2x2json" and "3x3json".
                serializeHelper.TryResourcesLoad(saveFileName2x2 + serializerType, out allSolvable2x2Grids);
                serializeHelper.TryResourcesLoad(saveFileName3x3 + serializerType, out allSolvable3x3Grids);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        private ISerializeHelper GetSerializeHelper()
        {
            switch (serializerType)
            {
                case SerializerType.json:
                    return new JsonCollectionHelper();
                case SerializerType.xml:
                    return new XmlHelper();
                case SerializerType.binary:
                    return new BinaryHelper();

            }

            // Reached only for an enum value outside the three cases, such as a cast integer;
            // Start then logs an error and skips loading.
            return null;
        }

        public Grid GetRandomGrid(int gridSize)
        {
            if(allSolvable2x2Grids == null || allSolvable3x3Grids == null)
                return null;

            if(gridSize != 2 && gridSize != 3)
                throw new ArgumentException("Unsupported grid size, only 2 and 3 are available for now.");

            if (gridSize == 2)
            {
                // The int overload of Random.Range excludes its max, so this picks an index from 0
                // to Count - 1.
                int randomIndex = UnityEngine.Random.Range(0, allSolvable2x2Grids.Count);
                return allSolvable2x2Grids[randomIndex];
            }

            if (gridSize == 3)
            {
                int randomIndex = UnityEngine.Random.Range(0, allSolvable3x3Grids.Count);
                
                return allSolvable3x3Grids[randomIndex];
            }
            return null;
        }
    }
}
