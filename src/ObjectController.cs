/*
 * Base for scrolling objects. FixedUpdate moves them left at the DifficultyControl speed and
 * Update destroys them past x = -50. kickOffFX plays the sound and spawns a VFX copy that is
 * removed after 2 seconds.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour
{
    protected float translation;

    public GameObject VFX;
    public AudioClip soundEF;

    public virtual void FixedUpdate()
    {
        translation = Time.deltaTime * DifficultyControl.instance.objectMovingSpeed;
        transform.Translate(Vector3.left * translation, Space.World);
    }

    public virtual void Update()
    {
        if (transform.position.x < -50)
        {
            Destroy(this.gameObject);
        }
    }

    protected void kickOffFX()
    {
        AudioSource.PlayClipAtPoint(soundEF, transform.position);
        GameObject clone = Instantiate(VFX, transform.position, Quaternion.identity);
        Destroy(clone, 2f);
    }
}
