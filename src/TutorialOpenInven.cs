/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class TutorialOpenInven : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
