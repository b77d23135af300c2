using UnityEngine;

[System.Serializable]
public class roomClass1 : MonoBehaviour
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
    // The delay here is 0.5 s, about 30 frames at 60 fps, before ExitLeft reacts.
    deadZone = 0.5f;

    //initialize room
    SendMessage("ChangeBackground","Backgrounds/14-Classroom");
    levelObject = (GameObject) Instantiate(Resources.Load("Levels/levelClass13"),
      new Vector3(0,0,0),Quaternion.identity);

    //Initialize components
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
      // Only the left edge leads anywhere from this room.
      gameEngine.LoadLevel("roomSchoolCorridor",new Vector3(-1,-1.2f,0.2f));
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
      // The name carries the (Clone) suffix from Instantiate.
      gameEngine.DeleteObject(levelObject.name);
    }
  }

  //Niggle logic
  void OnTriggerStay(Collider other)
  {
    switch (other.name)
    {
    }
  }


}
