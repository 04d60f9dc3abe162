// Does the Unity player's part: builds the start scene that the game's Client looks up
// (the scene file itself is not part of the project's scripts). The tests start the game through it too.
using UnityEngine;

public static class StartScene
{
    public static void Build()
    {
        PlayerLoop.Reset();

        GameObject sceneRoot = new GameObject("Scene Root");
        GameObject light = new GameObject("Directional light");
        light.transform.parent = sceneRoot.transform;
        light.AddComponent<Light>();

        GameObject rig = new GameObject("Camera Rig");
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.transform.parent = rig.transform;
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Skybox>();

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        Camera camera = uiCamera.AddComponent<Camera>();
        camera.orthographic = true;
        uiCamera.AddComponent<UICamera>();
        GameObject anchor = new GameObject("Anchor");
        anchor.transform.parent = uiCamera.transform.parent;

        GameObject client = new GameObject("Client");
        client.AddComponent<Client>();
        client.AddComponent<RunSdk>();
    }
}
