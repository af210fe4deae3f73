/*
 * MonoBehaviour with empty Start and Update that holds no state.
 */
using UnityEngine;

public class LogoMain : MonoBehaviour 
{
	public LogoMain ()
    {
	}

    void Start()
    {
    }

    void Update()
    {
    }
}
