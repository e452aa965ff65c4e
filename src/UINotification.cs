/*
 * Component with empty Start and Update methods and no state.
 */
using UnityEngine;

public class UINotification : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}
