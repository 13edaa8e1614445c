/*
 * Runs the planet-surface drone: on load it registers with the GameManager and hides the main
 * scene. While the player moves, it drains an energy slider and unloads the planet when the energy
 * is gone or when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetPlayer : MonoBehaviour {

    
    public Slider energyBar;
    public Text dateBarPlanet;
    public Text energyLabel;
    public float decrement;
    public CharacterController playerController;
    public GameManager GM;
    public GameObject self;
    public Camera playerCamPlanet;
    public LockMouse mouseLock;
    public AudioListener planetListener;
    public Material skyBox;


    void Awake(){
        decrement = 0.00025f;
        RenderSettings.skybox = skyBox;
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        
        if (GM != null)
        {
            GM.PlanetPlayerCamera = playerCamPlanet;
            GM.planetScene = this.gameObject;
            GM.mainScene.SetActive(false);
            GM.mainCamera.enabled = false;
        }
    }
	// Update is called once per frame
	void Update () {
        
        if(Input.GetKeyDown(KeyCode.Escape)){
				GM.UnloadPlanet();
		}
        // Energy drains only on frames where the controller is moving.
        if (playerController.velocity.magnitude > 0.0f)
        {
            UpdateEnergy();
        }


	}

    public void Leave()
    {
        GM.UnloadPlanet();
    }

    void UpdateEnergy()
    {
        // The drain and the label update below still run on this frame after the unload.
        if(energyBar.value <= 0)
        {
            mouseLock.LockCursor(false);
            GM.UnloadPlanet();
        }
        // The drain is per frame. Starting from 1, it takes 4000 moving frames to reach 0.
        energyBar.value -= decrement;
        // The slider value is shown as a percentage, so 0.99975 reads "99.975 %".
        float energyPercent = energyBar.value * 100;
        string energyLabelInfo = "DRONE ACTIVE" + System.Environment.NewLine + "Energy: " + energyPercent + " %";
        energyLabel.text = energyLabelInfo;
    }
}
