using UnityEngine;

/// <summary>
/// The scene builders: each makes the objects, names, tags, layers and field values that its
/// scripts read, with blank placeholders for art and sound.
/// </summary>
public static partial class Scenes
{
    public static void RegisterAll()
    {
        Host.Register("preview", Preview);
        Host.Register("PreSplash", PreSplash);
        Host.Register("Kiosk", Kiosk);
        Host.Register("Intro", Intro);
        Host.Register("Splash", Splash);
        Host.Register("Room", Room);
        Host.Register("Epilogue", Epilogue);
        Host.Register("EndCredits", EndCredits);
        Host.Register("Comedy", Comedy);
        Host.Register("Ending", Ending);
        Host.Register("Main (C#)", MainCSharp);
        Host.Register("Main (JS)", MainJS);
        Host.Register("Props", Props);
    }
}
