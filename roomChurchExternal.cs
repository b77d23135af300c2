using UnityEngine;

[System.Serializable]
public class roomChurchExternal : MonoBehaviour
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
    // Exits are ignored until this runs down to zero: 0.1 s, about 6 frames at 60 fps. This keeps
    // a player placed on an edge trigger from being sent straight on.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/21-ChurchExternal");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelChurchExternal"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",4,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",2,SendMessageOptions.DontRequireReceiver);

    //Night Changes
    if (gameEngine.GetGlobalVariable("gameDay")==5)
    {
      // Rain starts only on day 5.
      gameEngine.RainOn();
    }

    // Paper particles fire only on day 4, and only after day4done is 1.
    if (gameEngine.GetGlobalVariable("day4done")==1&&gameEngine.GetGlobalVariable("gameDay")==4)
    {
      gameEngine.FirePaperParticles(0);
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
      case "triggerChurch":
        // OnTriggerStay repeats every physics step during the overlap, so entering also needs the
        // Interact button and GameState 0.
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          gameEngine.LoadLevel("roomChurchInternal",new Vector3(-1,-0.5f,4));
        }
      break;
    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomGraveyard",new Vector3(-1,0.39f,4));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {

    if(deadZone<=0){
      gameEngine.LoadLevel("roomForest",new Vector3(-1,-0.8f,-4.4f));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // Instantiate named the copy with a (Clone) suffix, e.g. levelChurchExternal(Clone), and
      // that name is what gets passed on.
      gameEngine.DeleteObject(levelObject.name);
    }
  }





}
