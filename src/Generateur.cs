/*
 * Spawns a row of track objects across six lanes on a fixed-step timer, reading the row from the
 * character grid in GenerateurModel.instance.map. Each character in a row picks a prefab and a
 * placement for one lane. mapCount walks the rows and asks GenerateurModel to generate a new grid
 * once it reaches timeBlock. DifficultyControl sets how many physics steps pass between rows.
 * GameController.instance.gameIsRunning gates both the first grid in Start and all spawning.
 */
using UnityEngine;

public class Generateur : MonoBehaviour {

    /// <summary>
    /// Set in Start; a second instance logs an error but still takes over this field.
    /// </summary>
    public static Generateur instance;

    public GameObject probeTarget;
    public GameObject challengeObj;
    public GameObject bonus;
    public GameObject block;
    public GameObject superBonus;
    public GameObject boostObj;
    const int nbPiste = 6;
    /// <summary>
    /// Lane objects indexed by lane number 0 to 5, filled from piste0 to piste5 in Start.
    /// </summary>
    GameObject[] pistes = new GameObject[nbPiste];
    public GameObject piste0;
    public GameObject piste1;
    public GameObject piste2;
    public GameObject piste3;
    public GameObject piste4;
    public GameObject piste5;
    /// <summary>
    /// Half a lane's x scale, added to every spawn position.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Row of the current grid to spawn next; it runs from 0 to timeBlock - 1.
    /// </summary>
    int mapCount;
    int frameCount;

    /// <summary>
    /// Grid characters; any other character spawns nothing.
    /// </summary>
    const char pass = '^';
    const char sweat = 'o';
    const char rock = 'x';
    const char megaBonBon = 'B';
    const char boost = 's';
    const char challenge = '?';

    void Start () {
        if (instance != null){
            Debug.LogError("Generateur has already been instantiated");
        }
        instance = this;
        offset.x = piste1.transform.localScale.x / 2;
        offset.y = 0;
        offset.z = 0;
        pistes.SetValue(piste0, 0);
        pistes.SetValue(piste1, 1);
        pistes.SetValue(piste2, 2);
        pistes.SetValue(piste3, 3);
        pistes.SetValue(piste4, 4);
        pistes.SetValue(piste5, 5);
        
        if ( GameController.instance.gameIsRunning ){
            GenerateurModel.instance.generate();
        }
    }

   void FixedUpdate()
    {
        if ( GameController.instance.gameIsRunning ){
            int x = 0;
            frameCount ++;
            // Checked on every step before spawning, so mapCount is reset before it can index row
            // timeBlock.
            if ( mapCount == GenerateurModel.instance.timeBlock ){
                mapCount = 0;
                GenerateurModel.instance.generate();
                print("New map block requested");
            }
            // frameCount counts FixedUpdate calls; with a 0.02 s fixed step, a rate of 25 means
            // one row every 0.5 s.
            if ( frameCount >= DifficultyControl.instance.objectSpawnRate ){
                if (AutoPilot.autoPilotEnabled)
                {
                    Instantiate(probeTarget, pistes[0].transform.position + offset, Quaternion.identity);
                }
                for ( x = 0; x < nbPiste; x++ ){
                    switch (GenerateurModel.instance.map[mapCount,x] ){
                        case pass:
                            break;
                        case sweat:
                            Instantiate(bonus, pistes[x].transform.position + offset, Quaternion.identity);
                            break;
                        case rock:
                            Instantiate(block, pistes[x].transform.position + offset, Quaternion.Euler(30,0, 0));
                            break;
                        case megaBonBon:
                            // Adding 0.2 * ((p.x, 0, 0) - p) gives (p.x, 0.8 p.y, 0.8 p.z), so the
                            // object sits 20% closer to the x axis.
                            Instantiate(superBonus, pistes[x].transform.position + 0.2f*(-pistes[x].transform.position + new Vector3(pistes[x].transform.position.x,0,0)) + offset, Quaternion.identity);
                            break;                 
                        case boost:
                            // The tilt depends on the lane: lane 0 gets 120 degrees, lane 2 gets 0
                            // and lane 5 gets -180.
                            Instantiate(boostObj, pistes[x].transform.position + offset, Quaternion.Euler( (2 - x)*60 ,0, 0));
                            break; 
                        case challenge:
                            // Same pull toward the x axis as above, but by 30%.
                            Instantiate(challengeObj, pistes[x].transform.position + 0.3f*(-pistes[x].transform.position + new Vector3(pistes[x].transform.position.x,0,0)) + offset, Quaternion.Euler(-90,0, 0));
                            break; 
                        default:
                            break;        
                    }
                }
                mapCount ++;
                frameCount = 0 ;
            }
        }
    }
}
