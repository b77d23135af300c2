/*
 * Builds the ending scenes, the comedy ending and the two shooter samples by creating named
 * objects with Build and assigning them to the fields of each scene's scripts before the first
 * frame. Epilogue and Room give their CMEngine the same endingVariables. Comedy and EndCredits
 * share Credits, which places the credit roll that the EndCredits script then moves.
 */
using UnityEngine;

public static partial class Scenes
{
    // The dialogue variables the scripts and the dialogue script read.
    private static readonly string[] endingVariables =
    {
        "Day2TestDone", "Day2RelationshipDone", "Day3GlobeReturned", "Day3TheftDenied", "Day3PackageFail",
        "Day3PackageCollected", "Day3RelationshipDone", "Day3TheftActive", "Day3TheftReported",
        "Day4DivorceDone", "Day4WordsDone", "Day4WordsMother", "Day5SisterDone", "SecretEndingChain", "GameFinished"
    };

    public static void Epilogue()
    {
        Build.Cam("Main Camera", null, true);
        GameObject go = Build.Obj("Epilogue");
        // The renderer and TextMesh sit on the same object as the engine and Epilogue, so that
        // object itself carries a drawable text.
        go.AddComponent<MeshRenderer>();
        go.AddComponent<TextMesh>();
        CMEngine engine = go.AddComponent<CMEngine>();
        engine.XMLFile = "Dialogue";
        engine.variableNames = endingVariables;
        // The voice source is added to the same object and handed to Epilogue in one expression.
        go.AddComponent<Epilogue>().voiceOutput = go.AddComponent<AudioSource>();
    }

    public static void EndCredits()
    {
        GameObject go = Build.Obj("EndCredits");
        // The movie texture is named EndingMovie, so Look's movie line shows that name while it
        // plays.
        go.AddComponent<MeshRenderer>().material.mainTexture = new MovieTexture { name = "EndingMovie" };
        Build.Sound(go, 120f);
        Credits(go, -50f);
    }

    // The credit roll: a text below the view that EndCredits moves up to its offset.
    private static EndCredits Credits(GameObject go, float y)
    {
        EndCredits credits = go.AddComponent<EndCredits>();
        credits.creditRoll = Build.Text("CreditRoll", go);
        // This is the roll's local y under go: -50 for the standard credits and -90 for the
        // comedy's.
        credits.creditRoll.transform.localPosition = new Vector3(0, y, 0);
        return credits;
    }

    public static void Comedy()
    {
        // This is the camera's x for the whole comedy. The sidewalk, beret, game design, money,
        // blueprint pieces and falling texts are all placed around it, so they sit in the camera's
        // column.
        const float x = -36.46686f;
        Camera cam = Build.Cam("Main Camera", null, true);
        cam.transform.position = new Vector3(x, 0, 0);
        ComedyLogic logic = cam.gameObject.AddComponent<ComedyLogic>();
        logic.subtitleObject = Build.Text("Subtitle", cam.gameObject);
        logic.subtitleObject.transform.localPosition = new Vector3(0, -3, 5);
        logic.song = Build.Sound(Build.Obj("Song"), 200f);
        logic.song.Play();
        // IndieDude alone stands at x 0, away from the camera's column.
        logic.indieDude = Art("IndieDude", 0, 0);
        logic.skeletonAnimation = logic.indieDude.AddComponent<SkeletonAnimation>();
        logic.sidewalk = Art("Sidewalk", x, -4).AddComponent<animateUVs>();
        logic.beret = Art("Beret", x, -5);
        logic.gameDesign = Art("GameDesign", x, -8);
        logic.gallerySeq = Art("Gallery", -5, -30);
        logic.bpPieces = new GameObject[5];
        // Five pieces, 2 apart and centred on x, sit at x-4, x-2, x, x+2 and x+4, all at y -40.
        for (int i = 0; i < 5; i++) logic.bpPieces[i] = Art("BlueprintPiece" + i, x - 4 + 2 * i, -40);
        logic.money = Build.Obj("Money", null, x, -38, 0).AddComponent<ParticleSystem>();
        logic.fallText = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            logic.fallText[i] = Build.Text("FallText" + i).gameObject;
            // The four texts run from x-3 to x+3, 2 apart, at y -11; they have no parent, so this
            // is a world position.
            logic.fallText[i].transform.position = new Vector3(x - 3 + 2 * i, -11, 0);
        }
        // The comedy ending's credits roll up through the last view (y -20) as the song ends.
        EndCredits credits = Credits(Build.Obj("EndCredits", null, x, 0, 0), -90f);
        // This scene builds no movie texture, so playMovie is turned off.
        credits.playMovie = false;
        credits.offset = -15f;
        credits.time = 220f;
    }

    private static GameObject Art(string name, float x, float y)
    {
        GameObject go = Build.Sprite(name);
        // This is a world position because Art sprites have no parent.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static void MainCSharp()
    {
        Shooter(false);
    }

    public static void MainJS()
    {
        Shooter(true);
    }

    // The shooter sample: a boss flying at the Player along z, rockets, their explosion and the restart button.
    private static void Shooter(bool js)
    {
        GameObject player = Build.Sprite("Player");
        // The player stands 60 units along z from the boss, which is left at the origin.
        player.transform.position = new Vector3(0, 0, 60);
        player.tag = "Player";
        Build.Box(player);
        GameObject explosion = Build.Sprite("Explosion");
        explosion.AddComponent<Destroy>();
        GameObject rocket = Build.Sprite("Rocket");
        // The rocket is a small trigger, so it reports touching the player's solid box without
        // pushing it.
        Build.Box(rocket, true, 0.5f, 0.5f, 0.5f);
        // The explosion gets Destroy and becomes the rocket's explosionPrefab through Host.Prefab.
        // The rocket is passed to Host.Prefab too, while the boss is given the rocket object
        // itself.
        rocket.AddComponent<Rocket>().explosionPrefab = Host.Prefab(explosion);
        Host.Prefab(rocket);
        GameObject boss = Build.Sprite("Boss");
        // js picks the _js versions of the scripts; both versions get the same rocket and player
        // fields.
        if (js)
        {
            Boss_js b = boss.AddComponent<Boss_js>();
            b.bulletPrefab = rocket;
            b.playerTransform = player.transform;
        }
        else
        {
            Boss b = boss.AddComponent<Boss>();
            b.bulletPrefab = rocket;
            b.playerTransform = player.transform;
        }
        GameObject restart = Build.Obj("Restart", null, 0, 5, 0);
        // The box gives Restart a collider, so the point and click commands can reach it.
        Build.Box(restart);
        GUIText text = Build.GuiText("ResetText", restart, "Restart");
        if (js) restart.AddComponent<Restart_js>().resetText = text;
        else restart.AddComponent<Restart>().resetText = text;
    }
}
