/*
 * MonoBehaviour for a test flight of the plane, with hooks for physics steps, camera movement, a
 * pixel trail, rudder animation, lighting, checkpoint reloading and 2D collisions. Eight airplane
 * objects named by angle in 45-degree steps, a propeller, a crash sound emitter, the camera and
 * two force positions are set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Leaderboards;
using Worldmap;
using RENROREX.Signals;

public class TestingFlyController : MonoBehaviour
{
    private const int maxCrashedPlanes = 100;

    public ParticleSystem clickSmoke;
    private float motorAudioLoopTime;
    private float motorVolume;
    private float gravityAmount;
    private float audioPitch;
    private float magnitudeCapSquared;
    private float magnitudeCap;
    private bool startTap;
    private bool stopAcceleration;
    private bool startAcceleration;
    public bool hit = false;

    public GameObject StartPos,
                    airplane_0,
                    airplane_45,
                    airplane_90,
                    airplane_135,
                    airplane_180,
                    airplane_225,
                    airplane_270,
                    airplane_315,
                    propeller,
                    crashSoundEmitter,
                    mainCamera,
                    wingLiftPosition,
                    MotorForcePosition;

    float lastCollisionTime;
    /// <summary>
    /// A queue, so crashed planes leave in the order they were added.
    /// </summary>
    private Queue<GameObject> crashedPlanes;


    private GameObject[] PixelTrailArray;
    private float waitTrailTime;
    float upsideDownTimer;
    /// <summary>
    /// The last checkpoint is held as a safezone component.
    /// </summary>
    safezone lastCheckpoint;
    public GameObject FrontCollider;
    BubbleSignal signal;

    void Start()
    {
    }

    void FixedUpdate()
    {
    }

    void CameraMovement()
    {
    }

    void DrawTrail()
    {
    }

    public void startFlying()
    {
    }

    // used when restarting testfly again
    public void ResetCheckpoint()
    {
    }

    void loadCheckPoint()
    {
    }

    void AnimateRudder()
    {
    }

    void StopRudder()
    {

    }

    void LightingReset()
    {

    }

    void LightingUpdate()
    {

    }

    void CreateCrashedPlane() {
    }

    void PlaneHit(Collision2D coll)
    {
    }

    void ShootCheckRay(Vector3 checkDirection)
    {
    }

    void OnCollisionStay2D(Collision2D coll)
    {
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
    }
}
