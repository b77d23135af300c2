using UnityEngine;

[System.Serializable]
public class roomHospitalExternal : MonoBehaviour
{
  //GameObjects
  private GameObject levelObject;
  public GameObject rock;

  //Variables
  private float deadZone;
  /// <summary>
  /// Public, so it is serialized. It latches the rock fall for the life of this component.
  /// </summary>
  public bool rockFallen;


  //Components
  private GameLogic gameEngine;


  // Use this for initialization
  void  Start ()
  {
    // Exits stay inert for 0.1 s, about 6 frames at 60 fps.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/29-HospitalExternal");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelHospitalExternal"),
      new Vector3(0,0,0),Quaternion.identity);
    gameEngine.MagnifyPlayer(0.7f);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",5,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",0,SendMessageOptions.DontRequireReceiver);

    //Store rock object
    rock = GameObject.Find("sceneryRock");
  }

  // Update is called once per frame
  void Update ()
  {
    if (deadZone>0) {
      deadZone-=Time.deltaTime;
    }
  }

  //Niggle logic
  void OnTriggerStay(Collider other)
  {
    switch (other.name)
    {
      case "triggerHospital":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          // The door needs Interact and GameState 0, because the stay callback repeats every
          // physics step.
          gameEngine.LoadLevel("roomReception",new Vector3(-1,-1,3.5f));
        }
      break;

      case "particleRock":

        // The particleRock overlap fires every physics step, so without this latch the tweens
        // would restart each step.
        if (!rockFallen) {
            rockFallen = true;

            // Drops the rock to y = -3 over 0.5 s, easing in.
            iTween.MoveTo(rock,iTween.Hash("y",-3,"time",0.5f,"easetype",iTween.EaseType.easeInSine));
            // RotateBy counts in full turns, so 0.3 is 108 degrees. It takes the same 0.5 s, so
            // the spin ends with the fall.
            iTween.RotateBy(rock,iTween.Hash("z",0.3f,"time",0.5f,"easetype",iTween.EaseType.linear));
        }

      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomHospitalTransitionRight",new Vector3(-1,-1.5f,4));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomHospitalTransitionLeft",new Vector3(-1,-1.5f,-4.4f));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name includes the (Clone) suffix added by Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }



}
