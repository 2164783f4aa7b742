/*
 * One friend's life request record: Facebook profile, request id and message mode.
 */
using System;
using Facebook.Unity;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

[Serializable]
public class LifeRequest
{
	public UserFacebookInfo FacebookInfo;
	public string RequestId;
	public EMessageMode RequestType;
}
