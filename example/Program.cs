// Does Unity's part for the game's first scene: builds the Intro scene as the scene holds it, then
// runs frames through the engine stand-in until the "garage" load is done.
using System;
using GameCore;
using UnityEngine;

GameObject scene = new GameObject("Intro");
GameObject bar = new GameObject("ProgressBar");
GameObject marker = new GameObject("ProgressMarker");
Intro intro = scene.AddComponent<Intro>();
intro.progressBar = bar.AddComponent<UIWidget>();
intro.progressMarker = marker;

do
{
    EngineHost.Frame(1f / 60f);
    Console.WriteLine("frame {0}: bar width {1}, marker x {2}", Time.frameCount, intro.progressBar.width, marker.transform.localPosition.x);
}
while (EngineHost.SceneLoading);

Console.WriteLine("garage loaded; network client {0}", null != NetworkSession.GetClient() ? "exists" : "missing");
