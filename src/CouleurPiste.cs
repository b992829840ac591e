/*
 * Colours one lane, numpiste, to show which player stands on it. Each frame it derives both
 * players' lanes from their z rotation and fades the material toward player one's colour, player
 * two's colour or the neutral colour. Player one takes priority when both share the lane, and
 * inactive players are ignored.
 */
using UnityEngine;

public class CouleurPiste : MonoBehaviour {

	public Color colorStart;
	public Color colorplayer1;
	public Color colorplayer2;
	public int numpiste;
	public GameObject player1;
	public GameObject player2;

	public float duration = 1.0F;
	public Renderer rend;

	float posplayer1 = 4;
	float posplayer2 = 3;

	// Use this for initialization
	void Start()
	{
		rend = GetComponent<Renderer>();
		
		// Before any rotation is read, the players' starting lanes 4 and 3 are used.
		if (numpiste == posplayer1) {
			rend.material.color = colorplayer1;
		}
		
		if (numpiste == posplayer2) {
			rend.material.color = colorplayer2;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each lane spans 60 degrees. Example: z = 90 gives (90+150)/60 = 4; z = 330 gives 480/60
		// = 8, and 8 % 6 = 2.
		posplayer1 = (player1.transform.rotation.eulerAngles.z+150)/60;
		posplayer2 = (player2.transform.rotation.eulerAngles.z+150)/60;

		posplayer1 = Mathf.RoundToInt(posplayer1)%6;
		posplayer2 = Mathf.RoundToInt(posplayer2)%6;
		
		if (numpiste == posplayer1 && player1.activeInHierarchy == true)
			CouleurPlayer1();		
		else if (numpiste == posplayer2 && player2.activeInHierarchy == true)
			CouleurPlayer2();
		else
			CouleurNormale ();
	}
	
	void CouleurPlayer1 () {
		float step = duration*Time.deltaTime;
		rend.material.color = Vector4.MoveTowards(rend.material.color, colorplayer1, step);
	}
	
	void CouleurPlayer2 () {

		float step = duration*Time.deltaTime;
		rend.material.color = Vector4.MoveTowards(rend.material.color, colorplayer2, step);
	}

	void CouleurNormale () {
		
		// The fade back to neutral runs at twice the speed of the fade to a player colour.
		// MoveTowards limits each frame's change to step, measured in RGBA space.
		float step = 2*duration*Time.deltaTime;
		rend.material.color = Vector4.MoveTowards(rend.material.color, colorStart, step);
	}
}
