using UnityEngine;

[System.Serializable]
public class roomFlatExternal : MonoBehaviour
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
    // Exits stay inert for 0.1 s, about 6 frames at 60 fps.
    deadZone = 0.1f;

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //initialize room
    gameEngine.ChangeBackground("Backgrounds/23-FlatExternal");
    levelObject= (GameObject) Instantiate(Resources.Load("Levels/levelFlatExternal"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",3,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",0,SendMessageOptions.DontRequireReceiver);

    // From day 5 the paperclip and its collider are removed. Before day 5 triggerRightExit is
    // removed instead, so exactly one of the two remains.
    if(gameEngine.GetGlobalVariable("gameDay")>=5)
    {
      //Remove elements
      Destroy(GameObject.Find("collisionPaperclip"));
      Destroy(GameObject.Find("sceneryPaperclip"));
    } else {
      // Removal is by name, so the level prefab must keep this object name.
      Destroy(GameObject.Find("triggerRightExit"));
    }

    //Night Changes
    if (gameEngine.GetGlobalVariable("gameDay")==5)
    {
      // Removal above uses >= 5, but rain uses == 5, so any day past 5 keeps the path open without
      // rain.
      gameEngine.RainOn();
    }

    // Particles fire only on day 4 once day4done is 1.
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
      case "triggerFlat":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0) {
          // Interact and GameState 0 are both required, since the stay callback fires every
          // physics step.
          gameEngine.LoadLevel("roomFlatStairs",new Vector3(-1,-1.6f,-4));
        }
      break;

    }
  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomHospitalTransitionLeft",new Vector3(-1,-1.1f,4.3f));
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {

    if(deadZone<=0){
      gameEngine.LoadLevel("roomGraveyard",new Vector3(-1,0.8f,-4.5f));
    }
  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The name carries Instantiate's (Clone) suffix.
      gameEngine.DeleteObject(levelObject.name);
    }
  }




}
