/*
 * Initializes the EasyMobile runtime, unless it already is, on Awake and again on Start.
 */
using UnityEngine;
using EasyMobile;

public class EasyMobileInitializer : MonoBehaviour
{
	private void Start()
	{
		Awake();
	}

	void Awake()
	{
		if (!RuntimeManager.IsInitialized())
		{
			RuntimeManager.Init();
		}
	}
}
