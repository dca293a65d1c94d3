/*
 * Component holding two private strings, with an empty Start and an empty static notification
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class PubNotification : MonoBehaviour
{
	private string notify_api;
	private string notify_id;
	
	void Start()
	{
		
	}
	
	private static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
	{
		
	}
}
