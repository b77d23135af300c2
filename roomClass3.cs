using UnityEngine;

[System.Serializable]
public class roomClass3 : MonoBehaviour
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
    // ExitLeft stays inert for the first 0.5 s.
    deadZone = 0.5f;

    //initialize room
    SendMessage("ChangeBackground","Backgrounds/14-Classroom");
    // This prefab is levelClassSecret, unlike the other classrooms, which share the same
    // background.
    levelObject = (GameObject) Instantiate(Resources.Load("Levels/levelClassSecret"),
      new Vector3(0,0,0),Quaternion.identity);

    //GetComponents
    gameEngine = (GameLogic) GetComponent("GameLogic");

    //Initialize Audio
    GameObject.Find("sndBGM").SendMessage("PlayTrack",1,SendMessageOptions.DontRequireReceiver);
    GameObject.Find("sndFootsteps").SendMessage("SetType",4,SendMessageOptions.DontRequireReceiver);
  }

  // Update is called once per frame
  void Update ()
  {
    if (deadZone>0) {
      deadZone-=Time.deltaTime;
    }
  }

  //Logic to be executed when player leaves room left
  void  ExitLeft()
  {
    if(deadZone<=0){
      gameEngine.LoadLevel("roomSchoolCorridor",new Vector3(-1,-1.2f,-3.8f));
    }

  }

  //Logic to be executed when player leaves room right
  void  ExitRight()
  {

  }

  //Delete all room related objects
  void  OnDestroy()
  {
    if (levelObject!=null) {
      // The stored name includes the (Clone) suffix added by Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }

  //Niggle logic
  void OnTriggerStay(Collider other)
  {
    switch (other.name)
    {
      case "triggerTV":
        if (gameEngine.GameButton("Interact") && gameEngine.GameState==0){
          // This replaces the whole scene through Application.LoadLevel instead of
          // gameEngine.LoadLevel, so no spawn position is passed on.
          Application.LoadLevel("Comedy");
        }
      break;
    }
  }
}
