/*
 * Builds one scene that holds each standalone prop script on its own object, with its inspector
 * values set in code. The props are laid out along x from -8 to 0, and the two deforming decks sit
 * behind them at z 10 and z 20. Walker gives each deck a walker that rides a pingpong carrier
 * across the deck's span.
 */
using UnityEngine;

public static partial class Scenes
{
    // The scene props that no scene or level holds, each once, with its inspector values.
    public static void Props()
    {
        // AddComponent returns the Light, so its gameObject puts LightFlicker on the same object.
        Build.Obj("lamp", null, -8f).AddComponent<Light>().gameObject.AddComponent<LightFlicker>();

        FlipSprite flip = Build.Obj("flipper", null, -6f).AddComponent<FlipSprite>();
        flip.firstSprite = Build.Sprite("firstSprite", flip.gameObject);
        flip.secondSprite = Build.Sprite("secondSprite", flip.gameObject);

        animateCharacter character = Build.Sprite("character").AddComponent<animateCharacter>();
        character.transform.position = new Vector3(-4f, 0f, 0f);
        character.frameA = Build.Tex("characterFrameA");
        character.frameB = Build.Tex("characterFrameB");

        simpleAnimator animator = Build.Sprite("animated").AddComponent<simpleAnimator>();
        animator.transform.position = new Vector3(-2f, 0f, 0f);
        animator.enableRotation = animator.enableMovement = animator.enableScale = true;
        animator.rotationAmount = new Vector3(0f, 0f, 0.5f);
        animator.moveAmount = new Vector3(0f, 1f, 0f);
        animator.scaleAmount = new Vector3(2f, 2f, 1f);
        // All three tweens use a 2-second time and pingpong loops.
        animator.rotationTime = animator.moveTime = animator.scaleTime = 2f;
        animator.rotationLoop = animator.moveLoop = animator.scaleLoop = iTween.LoopType.pingPong;

        Build.Sprite("trailerTV").AddComponent<TrailerTVScript>().transform.position = new Vector3(0f, 0f, -1f);

        // Each walker rides a carrier across its deck, which bends under it.
        MegaCurveDeform bridge = Build.Sprite("bridge").AddComponent<MegaCurveDeform>();
        bridge.transform.position = new Vector3(0f, 0f, 10f);
        // The box is 10 wide and centred on the deck, so it spans local x -5 to 5.
        bridge.bbox = new Bounds(Vector3.zero, new Vector3(10f, 1f, 1f));
        // The walker's z matches its deck's z, so it travels over that deck.
        Walker("bridgeWalker", 10f).AddComponent<WalkBridge>().bridge = bridge.gameObject;
        MegaRopeDeform rope = Build.Sprite("rope").AddComponent<MegaRopeDeform>();
        rope.transform.position = new Vector3(0f, 0f, 20f);
        Walker("ropeWalker", 20f).AddComponent<WalkRope>().bridge = rope.gameObject;
    }

    // A shown walker on a carrier that goes from x -6 to 6 and back, 6 s each way.
    private static GameObject Walker(string name, float z)
    {
        simpleAnimator carrier = Build.Obj(name + "Carrier", null, -6f, 0f, z).AddComponent<simpleAnimator>();
        carrier.enableMovement = true;
        // The carrier starts at the left end, x -6, and moveAmount 12 is the full span to the
        // right end at x 6.
        carrier.moveAmount = new Vector3(12f, 0f, 0f);
        carrier.moveTime = 6f;
        carrier.moveLoop = iTween.LoopType.pingPong;
        // The sprite is a child of the carrier, so it moves with it, and it is the object the walk
        // scripts are added to.
        return Build.Sprite(name, carrier.gameObject);
    }
}
