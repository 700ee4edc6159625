// The start: builds the objects of the game's first scene, as the engine does when the game opens.
using UnityEngine;

public static class FirstScene
{
	// The first scene holds the WebDataController with the loading screen, the failure notice and
	// its texts, and the two static items (the more-games image and link) served beside the tables.
	public static WebDataController Build(string serverUrl)
	{
		GameObject loadingScreen = new GameObject("LoadingScreen");
		GameObject failure = new GameObject("FailureNotification");
		failure.SetActive(false);
		SpriteText failureText = new GameObject("Text_FailureMsg").AddComponent<SpriteText>();
		failureText.transform.parent = failure.transform;
		SpriteText debugText = new GameObject("Text_OnScreenDebug").AddComponent<SpriteText>();

		WebDataController controller = new GameObject("WebDataController").AddComponent<WebDataController>();
		controller.FileLocation = serverUrl;
		controller.LoadingScreen = loadingScreen;
		controller.FailureNotification = failure;
		controller.Text_FailureMsg = failureText;
		controller.Text_OnScreenDebug = debugText;
		controller.Items = new[]
		{
			new WebDataController.StaticWebInfo { FileAddress = serverUrl + "moregames.png", Type = WebDataController.DownloadType.IMAGE, MaterialToBeAltered = new Material() },
			new WebDataController.StaticWebInfo { FileAddress = serverUrl + "moregames.txt", Type = WebDataController.DownloadType.TEXT },
		};
		return controller;
	}

	// Runs the loop until the controller loads the next scene or gives up with a notice.
	public static void Run(WebDataController controller, int maxFrames = 6000)
	{
		Engine.RunUntil(() => Application.loadedLevelName != "" ||
			(controller.FailureNotification.activeSelf && !controller.LoadingScreen.activeSelf), maxFrames);
	}
}
