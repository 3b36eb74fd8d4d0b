/*
 * Drives a cube item that spins all the time, rises when made to fly, drops away on request and
 * reacts to projectile hits. Update turns the cube each frame by _rotateVelocity, which Fly and
 * TakeHitByProjectile both roll again at random. A hit shakes the cube, emits an ice burst aimed
 * away from the projectile, raises an overlay's opacity with the hit count and plays a spark
 * sound. OnEnable stops leftover tweens and clears the overlay, so each activation starts plain.
 */
using UnityEngine;
using Prime31;

public class MegaCubeScript : ItemScript
{
    public GameObject HitParticleExplosion;

    protected Vector3 _rotateVelocity;
    protected Vector3 _targetPos;

    //
    // Runtime
    //
    void Update()
    {
        // _rotateVelocity is in degrees per second on each axis, and scaling by deltaTime keeps
        // the spin rate independent of frame rate.
        transform.Rotate(_rotateVelocity * Time.deltaTime);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        iTween.Stop(gameObject);
        renderer.material.SetFloat("_OverlayTexTwoOpacity", 0f);
    }

    public void Drop()
    {
        // Falls to y = -100 over 0.4 s with an accelerating ease, then sends ItemDropped to this
        // object.
        iTween.MoveTo(gameObject, iTween.Hash(
            "time", .4f,
            "y", -100f,
            "easeType", "easeInExpo",
            "oncompletetarget", gameObject,
            "oncomplete", "ItemDropped"));
    }

    public override void Fly(Vector3 velocity, Vector3 angularVelocity)
    {
        _itemState = eItemState.Flying;

        rigidbody.isKinematic = false;
        SetRandomRotationVelocity();
        // The rise comes from this tween to y = 7, not from the given velocities.
        iTween.MoveTo(gameObject, iTween.Hash("y", 7f, "easeType", "easeOutExpo"));
    }
    
    //
    // Message Functions
    //
    protected override void TakeHitByProjectile(Collision collision)
    {
        base.TakeHitByProjectile(collision);
        SetRandomRotationVelocity();

        // Shakes only when no MoveTo tween is running, so a shake is not laid over a rise or drop
        // that is still moving the cube.
        if (iTween.Count(gameObject, "MoveTo") == 0)
        {
            iTween.ShakePosition(gameObject,
                    iTween.Hash("x", 1f,
                    "y", 1f,
                    "time", .5f));
        }

        // This is the angle in radians from the projectile to the cube in the XY plane. For
        // example, a projectile straight below gives atan2(positive, 0) = π/2, so the burst angle
        // becomes 90 − 90 = 0 degrees.
        float angle = Mathf.Atan2(
            transform.position.y - collision.gameObject.transform.position.y,
            transform.position.x - collision.gameObject.transform.position.x);

        GetComponent<ItemScript>().IceExplodeEmitter.AddIceBurst(
            GameDefs.eItemType.ICECUBE_PLAIN_SMALL, collision.contacts[0].point, true,
            angle * Mathf.Rad2Deg - 90);

        // The float casts avoid integer division, which would give 0 until the last hit. For
        // example, if SPECIAL_MEGA_CUBE_HITS is 4, two hits give an opacity of 0.5.
        renderer.material.SetFloat(
            "_OverlayTexTwoOpacity",
            (float)HitCounter / (float)GameDefs.SPECIAL_MEGA_CUBE_HITS);

        AudioClip sparkSfx = (AudioClip)Resources.Load(AudioDefs.SFX_SPARK);
        Managers.AudioManager.PlaySFX(sparkSfx, false, AudioDefs.SFX_V_SPARK);
    }

    //
    // Functions
    //
    protected void SetRandomRotationVelocity()
    {
        // With int arguments Random.Range excludes the maximum, so each axis gets 100–199 degrees
        // per second before its random sign is applied.
        float x = Random.Range(100, 200);
        float y = Random.Range(100, 200);
        float z = Random.Range(100, 200);

        if (Random.value > .5f)
        {
            x *= -1;
        }

        if (Random.value > .5f)
        {
            y *= -1;
        }

        if (Random.value > .5f)
        {
            z *= -1;
        }

        _rotateVelocity = new Vector3(x, y, z);
    }

    /// <summary>
    /// Replaces the base reset: it only makes the rigidbody non-kinematic, and only when one
    /// exists.
    /// </summary>
    protected override void ResetRigidBody()
    {
        if (rigidbody) {
            rigidbody.isKinematic = false;
        }
    }
}
