using UnityEngine;

/// <summary>
/// Base for pickups: kickOffFX plays the pickup sound and spawns the effect where this object
/// stands.
/// </summary>
public class Pickups : ObjectController {


    // Both stand for ObjectController's own fields, so each is serialized once and an effect set
    // on either is the one kickOffFX spawns.
    public new GameObject VFX { get { return base.VFX; } set { base.VFX = value; } }
    public new AudioClip soundEF { get { return base.soundEF; } set { base.soundEF = value; } } //effet sonor du pickup

    protected void kickOffFX()
    {
        AudioSource.PlayClipAtPoint(soundEF, transform.position);
        GameObject fx= Instantiate(VFX, transform.position, Quaternion.identity);
        // The effect copy removes itself after 2 seconds; the sound clip is not tied to this
        // object, so it keeps playing even if the pickup is destroyed right after.
        Destroy(fx, 2f);
    }
    
}
