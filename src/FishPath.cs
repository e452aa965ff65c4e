/*
 * Moves one target along a spline: the curve's linear cursor component advances, and the
 * translate, rotate and scale components apply the cursor to the target. Awake fetches those
 * components and records each point's speed. While the component is enabled, reaching a point
 * switches the target between its side and front child views and rerolls that point's speed around
 * the recorded value. FishManager attaches a fish through InitializeTarget.
 */
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using UnityEngine;

public class FishPath : MonoBehaviour
{
    [HideInInspector]
	public BGCurve curve;
    [HideInInspector]
    public BGCcCursorChangeLinear cursor;
    [HideInInspector]
    public BGCcCursorObjectTranslate cursorTranslate;
    [HideInInspector]
    public BGCcCursorObjectRotate cursorRotate;
    [HideInInspector]
    public BGCcCursorObjectScale cursorScale;
    public Transform target;

    [HideInInspector]
    public GameObject sideObject;
    [HideInInspector]
    public GameObject frontObject;

    public bool booked;

    /// <summary>
    /// False while the front view shows; LateUpdate then holds the target's rotation at identity.
    /// </summary>
    private bool sideState = true;
    public System.Collections.Generic.List<float> startSpeeds = new System.Collections.Generic.List<float>();

    /// <summary>
    /// Random offset added to a point's recorded speed each time it is reached, from -0.05 to
    /// 0.025.
    /// </summary>
    public static Vector2 speedRand = new Vector2(-0.05f, 0.025f);
    /// <summary>
    /// Clamp range for the rerolled speed, 0.05 to 10.
    /// </summary>
    public static Vector2 minMaxSpeed = new Vector2(0.05f, 10);
    /// <summary>
    /// Added to the target's z in GetZPosition.
    /// </summary>
    public float groundOffset = 2f;

    /// <summary>
    /// A null target keeps the current one, and a ratio of -1 picks a random start along the curve.
    /// The target needs at least two children: child 0 is the front view and child 1 the side view.
    /// </summary>
    public void InitializeTarget(Transform _target = null, float ratio = -1)
    {
        if(_target) 
            target = _target;

        cursorTranslate.ObjectToManipulate = target;
        cursorRotate.ObjectToManipulate = target;
        cursorScale.ObjectToManipulate = target;
        if (ratio != -1)
        {
            cursor.Cursor.DistanceRatio = ratio;
        }
        else
        {
            cursor.Cursor.DistanceRatio = UnityEngine.Random.Range(0f, 1f);
        }

        frontObject = target.GetChild(0).gameObject;
        sideObject = target.GetChild(1).gameObject;
    }

    public void SetCursorDistanceRatio(float ratio)
    {
        cursor.Cursor.DistanceRatio = ratio;
    }

    /// <summary>
    /// Entry i of startSpeeds holds point i's speed field as read here; it is the baseline for
    /// later rerolls.
    /// </summary>
    public void InitializeComponents(float ratio = -1)
    {
        curve = GetComponent<BGCurve>();

        cursor = GetComponent<BGCcCursorChangeLinear>();
        cursorTranslate = GetComponent<BGCcCursorObjectTranslate>();
        cursorRotate = GetComponent<BGCcCursorObjectRotate>();
        cursorScale = GetComponent<BGCcCursorObjectScale>();

        if (ratio != -1)
        {
            cursor.Cursor.DistanceRatio = ratio;
        } else
        {
            cursor.Cursor.DistanceRatio = Random.Range(0f, 1f);
        }

        sideState = true;

        for (var i = 0; i < curve.Points.Length; i++)
        {
            startSpeeds.Add(curve.Points[i].GetField<float>("speed"));
        }
    }

    void Awake()
    {
        InitializeComponents();
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable on the same object, so curve is already set here.
        curve.GetComponent<BGCcCursorChangeLinear>().PointReached += OnPointReached;
    }

    private void OnDisable()
    {
        curve.GetComponent<BGCcCursorChangeLinear>().PointReached -= OnPointReached;
    }

    private void LateUpdate()
    {
        if(!sideState)
        {
            // Overrides any rotation applied along the path while the front view shows.
            target.rotation = Quaternion.Euler(0, 0, 0);
        } 
    }

	public void OnPointReached (object sender, BGCcCursorChangeLinear.PointReachedArgs args)
	{
        // Points reached before a target is attached are ignored.
        if(target)
        {
            // The point's sideState field picks which child view is visible.
            if (curve[args.PointIndex].GetField<bool>("sideState"))
            {
                sideState = true;
                sideObject.SetActive(true);
                frontObject.SetActive(false);
            }
            else
            {
                sideState = false;
                frontObject.SetActive(true);
                sideObject.SetActive(false);
            }

            // Rerolled from the recorded baseline, not from the current speed, so speeds never
            // drift. For example, a baseline of 0.06 with a roll of -0.05 gives 0.01, which is
            // clamped to 0.05.
            float newVal = startSpeeds[args.PointIndex] + Random.Range(speedRand.x, speedRand.y);
            curve[args.PointIndex].SetField<float>("speed", Mathf.Clamp(newVal, minMaxSpeed.x, minMaxSpeed.y));
        }
    }

    public float GetZPosition()
    {
        return target.position.z + groundOffset;
    }
}
