/*
 * Runs one save and load round trip against the JSON, XML and binary helpers through
 * ISerializeHelper, each with its own file extension. It also checks that loading a missing name
 * returns false with an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FitIt2D;
using UnityEngine;
using Xunit;

public class SerializeHelperTests
{
    [Theory]
    [InlineData(typeof(JsonCollectionHelper), ".json")]
    [InlineData(typeof(XmlHelper), ".xml")]
    [InlineData(typeof(BinaryHelper), ".bytes")]
    public void BoardsSavedLoadBackEqualAndMissingOnesGiveFalse(Type helperType, string extension)
    {
        var helper = (ISerializeHelper)Activator.CreateInstance(helperType);
        // The "saves" folder under a fresh GUID does not exist yet, so a successful save must
        // leave it in place.
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "saves");
        var grids = Game.ShippedGrids("3x3json");
        try
        {
            Assert.True(helper.TrySave(folder, "boards", grids));
            Assert.True(File.Exists(Path.Combine(folder, "boards" + extension)));
            Assert.True(helper.TryLoad(folder, "boards", out List<Grid> loaded));
            // The lists are compared by their JsonUtility text, so equal content passes even
            // though the objects differ.
            Assert.Equal(JsonUtility.ToJson(grids), JsonUtility.ToJson(loaded));

            Assert.False(helper.TryLoad(folder, "missing", out List<Grid> missing));
            // A failed load still gives an empty list, not null.
            Assert.Empty(missing);
            Assert.False(helper.TryResourcesLoad("missing", out missing));
            Assert.Empty(missing);
        }
        finally
        {
            // Deleting the GUID parent removes "saves" with it.
            Directory.Delete(Path.GetDirectoryName(folder), true);
        }
    }
}
