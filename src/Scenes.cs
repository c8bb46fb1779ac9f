/*
 * Scene names passed to Application.LoadLevel; the same five names appear in GameMgr's own array.
 */
using UnityEngine;

public struct Scenes {
	public const string AirbornSceneName = "helicopter_in_air";
	public const string MainMenuSceneName = "main_menu";
	public const string PhonecallSceneName = "phone_scene";
	public const string HomeSceneName = "homeground";
	public const string FinalSceneName = "EndScene";
}
