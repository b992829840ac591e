/*
 * Spawns a plot object at this object's position, shifted 1.5 lane widths along x, once every
 * twice objectSpawnRate rendered frames while the game runs.
 */
using UnityEngine;

public class GenerateurPlots : MonoBehaviour {

    public GameObject plot;
    public GameObject piste0;
    Vector3 offset;
    int mapCount;
    int frameCount;

    void Start () {
        offset = Vector3.zero;
        offset.x = piste0.transform.localScale.x * 1.5f;
    }

    void Update() 
    {
        if ( GameController.instance.gameIsRunning ){
            frameCount ++;
            // The count is in Update frames, not physics steps, so the real interval follows the
            // frame rate.
            if ( frameCount >= DifficultyControl.instance.objectSpawnRate * 2){
                Instantiate(plot, transform.position+offset, Quaternion.identity);
                mapCount ++;
                frameCount = 0 ;
            }
        }
    }
}
