using UnityEngine;

[System.Serializable]
public class roomChurchInternal : MonoBehaviour
{
  //GameObjects
  private GameObject levelObject;

  //Variables
  private float deadZone;

  //Components
  private GameLogic gameEngine;


  // Use this for initialization
  void  Start ()
  {
    // 0.1 s of frame time must pass before ExitLeft reacts.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/22-ChurchInternal");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelChurchInternal"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",4,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",3,SendMessageOptions.DontRequireReceiver);

    //Dependent changes
    if(gameEngine.GetGlobalVariable("gameDay")==5)
    {
      //Remove elements
      Destroy(GameObject.Find("sceneryPriest"));
      // On day 5 the priest and his trigger are removed, so the triggerPriest case below cannot
      // fire that day. Destroy takes effect at the end of the frame.
      Destroy(GameObject.Find("triggerPriest"));
    }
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
      case "triggerPriest":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          int day = gameEngine.GetGlobalVariable("gameDay");
          // Only day 4 opens dialog 29. On every other day the interaction does nothing.
          if (day == 4) gameEngine.EnterDialog(29);
        }
      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){

    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {

    if(deadZone<=0){
      // Nothing here is day-dependent. Every left exit after the delay returns to
      // roomChurchExternal.
      gameEngine.LoadLevel("roomChurchExternal",new Vector3(-1,-0.8f,0.0f));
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
