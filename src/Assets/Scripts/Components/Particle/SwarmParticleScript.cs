/*
 * Moves one particle from source to destination along a sideways arc, starting after a
 * per-particle delay. Play must run after the public fields are set: it records the base scale,
 * applies startScale, hides the widget and arms the delay. Each Update counts the delay down. When
 * it runs out, StartTween fixes the timing and arc and the particle starts moving and scaling. The
 * particle destroys itself once its travel time has passed, and HasParticleDelayTimerExpired lets
 * an owner tell waiting particles from moving ones.
 */
using UnityEngine;

public class SwarmParticleScript : MonoBehaviour
{
    // Inspector Fields

    public float speed;
    /// <summary>
    /// Target and start point in world space; StartTween reads them once, so later changes have no
    /// effect on a particle already moving.
    /// </summary>
    public Vector3 destination;
    public Vector3 source;
    public float delay;
    /// <summary>
    /// Launch angle in degrees; its tangent sets how far the arc bulges sideways at the midpoint.
    /// </summary>
    public float angle;
    public float startScale;
    public float endScale;
    /// <summary>
    /// The x part holds the straight-line distance to travel and the y part holds the peak sideways
    /// offset, both before rotation toward the destination.
    /// </summary>
    protected Vector3 _positionChange;
    protected float _angleToDestinationDeg;
    protected float _startTime;
    protected float _endTime;
    protected float _totalTime;
    /// <summary>
    /// Seconds left before the tween starts; it stays at or below zero once the tween has started.
    /// </summary>
    protected float _delayCounter;
    protected Vector3 _initialScaleVec;
    protected bool _running;

    public void Play()
    {
        // The base scale is recorded before startScale is applied, so UpdateScale can multiply
        // from the base and does not compound.
        _initialScaleVec = transform.localScale;

        transform.localScale *= startScale;

        //hide the widget until the tween starts
        GetComponent<UIWidget>().enabled = false;

        //configure the delay (element offset)
        _delayCounter = delay;
    }

    void Update()
    {
        UpdateDelayCounter();

        if (_running)
        {
            UpdatePosition();
            UpdateScale();
        }
    }

    protected void UpdateDelayCounter()
    {
        // A delay of 0 still passes this check, so the particle starts on its first Update.
        if (_delayCounter >= 0)
        {
            _delayCounter -= Time.deltaTime;

            //time to start
            if (_delayCounter <= 0)
            {
                StartTween();
                _running = true;
            }
        }
    }

    //	StartTween - record relevant data for the swarm movement
    //	This effectively records it as an end point with a curve effect
    protected void StartTween()
    {
        //make this particle visible now
        GetComponent<UIWidget>().enabled = true;

        _startTime = Time.timeSinceLevelLoad;
        // Travel time is distance divided by speed: for example 100 units at speed 50 gives 2
        // seconds.
        _endTime = _startTime + Vector3.Distance(source, destination) / speed;
        _totalTime = _endTime - _startTime;
        _positionChange = new Vector3();
        _positionChange.x = (destination - source).magnitude;
        // Peak sideways offset is tan(angle) times half the distance: a 45 degree angle over 100
        // units gives 50.
        _positionChange.y = Mathf.Tan(Mathf.Deg2Rad * angle) * _positionChange.x / 2.0f;
        Vector3 vecToDestination = destination - source;
        // Heading in the XY plane, used later to rotate the local arc so that its x axis points at
        // the destination.
        _angleToDestinationDeg = Mathf.Atan2(vecToDestination.y, vecToDestination.x) * Mathf.Rad2Deg;
    }

    //	UpdatePosition - The "easings"
    protected void UpdatePosition()
    {
        float currentTime = Time.timeSinceLevelLoad - _startTime;

        // The particle is removed on the first frame past the travel time, so its last drawn
        // position is just short of the destination.
        if (currentTime >= _totalTime)
        {
            Destroy(gameObject);
            return;
        }

        // StartTween runs earlier in the same frame, so elapsed time is still exactly zero and the
        // particle stays at its spawn point for one frame.
        if (currentTime == 0)
        {
            return;
        }

        Vector3 currentPosChangeVec;
        currentPosChangeVec = new Vector3();
        currentPosChangeVec.x = LinearTween(currentTime, 0, _positionChange.x, _totalTime);

        // The sideways offset rises with ease-out to its peak at the midpoint, then falls with
        // ease-in. With a peak of 50 and a total of 2 seconds, at t=1.5 the offset is 50 - 12.5 =
        // 37.5.
        if (currentTime < _totalTime / 2)
        {
            currentPosChangeVec.y = EaseOutQuad(currentTime, 0, _positionChange.y, _totalTime / 2);
        }
        else
        {
            currentPosChangeVec.y = _positionChange.y - EaseInQuad(currentTime - _totalTime / 2, 0, _positionChange.y, _totalTime / 2);
        }

        // Rotate the offset towards the destination and apply it from the source
        Vector3 currentNormalizedPos = Quaternion.AngleAxis(_angleToDestinationDeg, Vector3.forward) * currentPosChangeVec;
        Vector3 currentPosition = ((source) + currentNormalizedPos);
        transform.position = currentPosition;
    }

    protected void UpdateScale()
    {
        // Play has already applied startScale, so no scaling work is needed when both ends are the
        // same.
        if (endScale == startScale)
        {
            return;
        }

        float currentTime = Time.timeSinceLevelLoad - _startTime;

        // For example, with startScale 1, endScale 0.5 and 2 seconds of travel, the scale at t=1
        // is 0.75 times the base.
        float currentScale = LinearTween(currentTime, startScale, endScale - startScale, _totalTime);
        transform.localScale = _initialScaleVec * currentScale;
    }

    //	HasParticleDelayTimerExpired - indicator that the delay is over
    public bool HasParticleDelayTimerExpired()
    {
        // This is also true before Play is called, because the counter then still has its default
        // of 0.
        if (_delayCounter <= 0)
        {
            return true;
        }

        return false;
    }

    //	LinearTween - simples
    protected float LinearTween(float t, float b, float c, float d)
    {
        // Parameters are elapsed time t, start value b, total change c and duration d.
        return c * t / d + b;
    }

    //	EaseOutQuad - starts fast, ends slower
    protected float EaseOutQuad(float t, float b, float c, float d)
    {
        t /= d;

        return -c * t * (t - 2) + b;
    }

    //	EaseInQuad - starts slow, ends fast
    protected float EaseInQuad(float t, float b, float c, float d)
    {
        t /= d;

        return c * t * t + b;
    }
}
