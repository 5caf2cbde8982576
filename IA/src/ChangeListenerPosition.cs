/*
 * Defines a MonoBehaviour whose Awake callback has an empty body.
 */
using UnityEngine;

public class ChangeListenerPosition : MonoBehaviour 
{
	 void Awake () 
	 {
	 	 
	 }
 }
