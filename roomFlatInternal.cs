using UnityEngine;

[System.Serializable]
public class roomFlatInternal : MonoBehaviour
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
    // ExitLeft reacts only after 0.1 s, about 6 frames at 60 fps.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/26-FlatInternal");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelFlatInterior"),
      new Vector3(0,0,0),Quaternion.identity);
    gameEngine.MagnifyPlayer(1.2f);


    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",3,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",1,SendMessageOptions.DontRequireReceiver);

    //Dependent changes
    if(gameEngine.GetGlobalVariable("gameDay")==5)
    {
      //Remmove elements
      Destroy(GameObject.Find("sceneryFather"));
      // On day 5 the father and his trigger are removed, so the triggerFather case cannot fire.
      Destroy(GameObject.Find("triggerFather"));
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
      case "triggerFather":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          int day = gameEngine.GetGlobalVariable("gameDay");
          // Dialog 30 opens only on day 4. Other days do nothing.
          if (day == 4) gameEngine.EnterDialog(30);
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
      // The left edge returns to the balcony. The right edge has no destination.
      gameEngine.LoadLevel("roomFlatBalcony",new Vector3(-1,-0.3f,-1));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The clone's name, e.g. levelFlatInterior(Clone), is what gets passed on.
      gameEngine.DeleteObject(levelObject.name);
    }
  }

}
