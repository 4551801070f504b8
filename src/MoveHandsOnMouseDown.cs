/*
 * Lets the user drag a clock's hour or minute hand with the mouse and keeps the hands, a turning
 * background and a sun and moon in step. A left press picks a hand by raycast. While the button is
 * held, Update turns the pointer's direction around this object into an angle snapped to 6 degrees
 * and drives both hands toward it. The minute hand's unwrapped turn is kept as whole laps in
 * fullRotations plus an in-lap angle, combined into TOTAL_ROTATION, which sets the background's
 * turn. The background's tilt then picks the sun and moon heights.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Awake finds Hour, Minute, BackgroundProzor, Sun and Moon by name, and Update dereferences them
/// without checks, so all five must exist. Drag angles are measured from this object's screen
/// position.
/// </summary>
public class MoveHandsOnMouseDown : MonoBehaviour
{

    bool test = false;
    bool dragging = false;
    /// <summary>
    /// At most one of the two hand flags is true: a press on a hand sets one and clears the other,
    /// and release clears both.
    /// </summary>
    bool hourHandDragging = false;
    bool minuteHandDragging = false;
    bool hourFirstTime = false;

    string movingHand = string.Empty;

    /// <summary>
    /// These statics are shared by every instance and readable from other classes. Static fields
    /// keep their values across scene loads, which is why Awake zeroes them.
    /// </summary>
    public static float angle;
    public static float lastAngle;
    public static float angleHour;
    /// <summary>
    /// Unwrapped minute-hand angle, 360 * fullRotations plus the in-lap angle. It runs negative as
    /// time moves forward, so one hour forward from 12 is -360.
    /// </summary>
    public static float TOTAL_ROTATION;
    public static float fullRotations;

    public static float hourHelpAngle;

    float hourReading = 0;
    float lastHourReading;
    bool minuteHandMoved = false;

    float minuteHelpAngle;

    GameObject handHour;
    GameObject handMinute;
    GameObject oblaci;
    GameObject Sun;
    GameObject Moon;

    Vector3 mouseClickPos;

    /// <summary>
    /// Sun heights per band, mirrored for the moon. pos4 is never assigned, so it stays 0.
    /// </summary>
    public static float pos1 = 2.471534f;
    float pos2 = 1.954181f;
    float pos3 = 1.16098f;
    float pos4;

    /// <summary>
    /// Pointer position from the previous MouseMove call. It starts as the zero vector and changes
    /// only while a hand is dragged.
    /// </summary>
    Vector3 lastMouseCoordinate;

    private void Start()
    {

    }



    void Awake()
    {
        dragging = false;
        hourHandDragging = false;
        minuteHandDragging = false;
        movingHand = string.Empty;

        handHour = GameObject.Find("Hour");
        handMinute = GameObject.Find("Minute");
        oblaci = GameObject.Find("BackgroundProzor");
        Sun = GameObject.Find("Sun");
        Moon = GameObject.Find("Moon");
        // hourReading and lastHourReading hold hour numbers while the hour hand is dragged. Here
        // they are only seeded from the minute hand's rotation.
        hourReading = handMinute.transform.localRotation.eulerAngles.z;
        lastHourReading = handMinute.transform.localRotation.eulerAngles.z;
        minuteHandMoved = false;

        TOTAL_ROTATION = 0.0f;
        angle = 0;
        angleHour = 0;
        lastAngle = 0;
        hourHelpAngle = 0;
        fullRotations = 0;

        // Keeps input to a single touch, matching the single drag state tracked in Update.
        Input.multiTouchEnabled = false;

    }

    /// <summary>
    /// Casts a ray from the camera named Main Camera through the screen point and returns the name
    /// of the transform hit within 500 units, or an empty string on a miss. Update matches that
    /// name against the hands' names, so each hand's collider must sit on an object with the hand's
    /// own name.
    /// </summary>
    String RaycastFunct(Vector3 v)
    {


        Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);



        RaycastHit result;
        if (Physics.Raycast(ray, out result, 500))
        {
            return result.transform.name;
        }
        else
        {
            return string.Empty;
        }
    }

    void Update()
    {
        // The hour hand is tested first. When that fails, a second raycast is made for the minute
        // hand. A press hitting neither leaves both flags unchanged.
        if (Input.GetMouseButtonDown(0))
        {
            if (RaycastFunct(Input.mousePosition) == handHour.name)
            {
                hourHandDragging = true;
                minuteHandDragging = false;
                dragging = true;
            }
            else if (RaycastFunct(Input.mousePosition) == handMinute.name)
            {
                test = false;
                minuteHandDragging = true;
                hourHandDragging = false;
                dragging = true;
            }
        }


        // Release clears both drag flags and adds the shared hourHelpAngle, zeroed in Awake, to
        // the lap count.
        if (Input.GetMouseButtonUp(0))
        {
            fullRotations += hourHelpAngle;

            minuteHandDragging = false;
            hourHandDragging = false;

            dragging = false;


        }
        // GetMouseButton is also true on the press frame, so the first drag frame already moves
        // the hands.
        if (Input.GetMouseButton(0))
        {
            if (hourHandDragging)
            {
                MouseMove();
                // Converts the hour hand's Euler z into an hour. Forward time turns the hand
                // negatively, so z 270 gives (360 - 270) / 30 = 3. The hand is read before it is
                // rotated this frame, so the reading lags one frame.
                hourReading = (360.0f - (handHour.transform.localRotation.eulerAngles.z)) / 30.0f;
                // z 0 gives exactly 12, which becomes 0. Readings within 0.1 of a whole hour snap
                // to it, and others are floored. For example, z 268 gives 3.07, which snaps to 3,
                // and z 275 gives 2.83, which floors to 2.
                if (hourReading == 12)
                {
                    hourReading = 0;
                }
                else if (hourReading > 0.9 && hourReading < 1.1)
                {
                    hourReading = 1;
                }
                else if (hourReading > 1.9 && hourReading < 2.1)
                {
                    hourReading = 2;
                }
                else if (hourReading > 2.9 && hourReading < 3.1)
                {
                    hourReading = 3;
                }
                else if (hourReading > 3.9 && hourReading < 4.1)
                {
                    hourReading = 4;
                }
                else if (hourReading > 4.9 && hourReading < 5.1)
                {
                    hourReading = 5;
                }
                else if (hourReading > 5.9 && hourReading < 6.1)
                {
                    hourReading = 6;
                }
                else if (hourReading > 6.9 && hourReading < 7.1)
                {
                    hourReading = 7;
                }
                else if (hourReading > 7.9 && hourReading < 8.1)
                {
                    hourReading = 8;
                }
                else if (hourReading > 8.9 && hourReading < 9.1)
                {
                    hourReading = 9;
                }
                else if (hourReading > 9.9 && hourReading < 10.1)
                {
                    hourReading = 10;
                }
                else if (hourReading > 10.9 && hourReading < 11.1)
                {
                    hourReading = 11;
                }
                else
                {
                    hourReading = Mathf.Floor((360.0f - (handHour.transform.localRotation.eulerAngles.z)) / 30.0f);
                }


                mouseClickPos = Input.mousePosition;
                // Atan2 gives 90 for straight up, so subtracting 90 makes 12 o'clock 0 and
                // clockwise negative. A pointer to the right gives -90, and one below gives -180.
                Vector3 dir = mouseClickPos - Camera.main.WorldToScreenPoint(transform.position);
                angleHour = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                angleHour -= 90;
                // Rounding to 6 degrees snaps the hour hand to 12-minute steps. Multiplied by 12,
                // the minute goal moves in 72-degree steps.
                angleHour = (Mathf.Round(angleHour / 6.0f)) * 6.0f;


                angle = angleHour * 12.0f;


                // Shifts the range from (-270, 90] into (-360, 0], so a pointer left of centre
                // reads -270 rather than 90.
                if (angleHour > 0)
                {
                    angleHour -= 360;
                }
                // The % operator keeps the sign of angleHour, so this is the minute offset
                // inside the current hour. For example, -45 % 30 = -15, and -15 * 12 = -180,
                // which is half past. The minute hand goes to this angle within its lap, so the
                // lap branches below add it to the total, and a minute-hand drag that follows
                // checks its crossing of 12 against it.
                lastAngle = (angleHour % 30.0f) * 12.0f;

                // A change in the hour reading between frames moves fullRotations by one lap. The
                // case of crossing between 11 and 0 is handled on its own. The flag minuteHandMoved
                // skips this step on the first frame after a minute-hand drag.
                if (hourReading == 11 && lastHourReading == 0 && !minuteHandMoved)
                {
                    // Going back past 12, reading 0 then 11, adds a lap. The general difference
                    // test below would see +11 here and subtract, so the wrap cases must be tested
                    // first.
                    fullRotations += 1.0f;
                    TOTAL_ROTATION = (360.0f * fullRotations) + lastAngle;
                }

                else if (hourReading == 0 && lastHourReading == 11 && !minuteHandMoved)
                {
                    fullRotations -= 1.0f;
                    TOTAL_ROTATION = (360.0f * fullRotations) + lastAngle;
                }

                else if (hourReading - lastHourReading > 0 && !minuteHandMoved)
                {
                    // The reading grows as the hand turns clockwise, for example from 2 to 3. Lap
                    // counts run negative for forward time, so one lap is removed.
                    fullRotations -= 1.0f;
                    TOTAL_ROTATION = (360.0f * fullRotations) + lastAngle;

                }

                else if (hourReading - lastHourReading < 0 && !minuteHandMoved)
                {
                    fullRotations += 1.0f;
                    TOTAL_ROTATION = (360.0f * fullRotations) + lastAngle;
                }







                // Cleared after the lap check, so only the first hour-drag frame after a minute
                // drag skips it.
                minuteHandMoved = false;


                Quaternion rotGoalHour = Quaternion.AngleAxis(angleHour, Vector3.forward);
                // Each frame the hour hand turns at most 6 degrees toward its goal and the minute
                // hand at most 72, twelve times as far, so the two stay in ratio while catching
                // up.
                handHour.transform.localRotation = Quaternion.RotateTowards(handHour.transform.localRotation, rotGoalHour, 6);

                Quaternion rotGoalMinut = Quaternion.AngleAxis(angleHour * 12.0f, Vector3.forward);
                handMinute.transform.localRotation = Quaternion.RotateTowards(handMinute.transform.localRotation, rotGoalMinut, 72);
                minuteHelpAngle = handHour.transform.localRotation.eulerAngles.z % 30.0f;


                // The background aims at minus TOTAL_ROTATION / 24, one full turn per 24
                // minute-hand laps: -360, one hour forward, gives 15 degrees. In this branch
                // TOTAL_ROTATION changes only when the hour reading changes, so the goal holds
                // between changes.
                Quaternion rotGoalOblaci = Quaternion.AngleAxis(-TOTAL_ROTATION / 24.0f, Vector3.forward);
                oblaci.transform.rotation = Quaternion.RotateTowards(oblaci.transform.rotation, rotGoalOblaci, 6);

                hourFirstTime = true;


                // Stored after the lap check, so the next frame compares against this frame's
                // reading.
                lastHourReading = hourReading;


                float rotationZComp;
                // The Euler z lies in [0, 360). The chain below splits it into 30-degree bands
                // centred on multiples of 30, with z and 360 - z falling in the same band.
                rotationZComp = oblaci.transform.localRotation.eulerAngles.z;



                // Each band moves the sun and moon 10% of the remaining way per frame. Near 0 the
                // sun heads for pos1 and the moon for -pos1, and the signs swap toward 180. For
                // example, z 200 is above 195 and at most 225, so the sun takes -pos2.
                if (rotationZComp >= (360.0f - 30.0f / 2.0f) || rotationZComp < (30.0f / 2.0f))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos1, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos1, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (30.0f / 2.0f) && rotationZComp < (30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos2, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos2, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (30.0f + 30.0f / 2.0f) && rotationZComp < (2 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (2 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos3, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos3, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (2 * 30.0f + 30.0f / 2.0f) && rotationZComp < (3 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (3 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (2 * 30.0f + 30.0f / 2.0f))))
                {
                    // The moon takes pos4 here without negation, and pos4 is 0, so both bodies
                    // settle at height 0 in this quarter-turn band.
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos4, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos4, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (3 * 30.0f + 30.0f / 2.0f) && rotationZComp < (4 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (4 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (3 * 30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos3, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos3, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (4 * 30.0f + 30.0f / 2.0f) && rotationZComp < (5 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (5 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (4 * 30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos2, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos2, Moon.transform.localPosition.z), 0.1f);
                }
                else if (rotationZComp >= (5 * 30.0f + 30.0f / 2.0f) && rotationZComp < (6 * 30.0f + 30.0f / 2.0f))
                {
                    // The band centred on 180 is its own mirror, so it needs only one range.
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos1, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos1, Moon.transform.localPosition.z), 0.1f);
                }


            }
            else if (minuteHandDragging)
            {
                MouseMove();
                // Makes the next hour-drag frame skip its lap check, since lastHourReading is not
                // updated while the minute hand moves.
                minuteHandMoved = true;



                mouseClickPos = Input.mousePosition;
                Vector3 dir = mouseClickPos - Camera.main.WorldToScreenPoint(transform.position);
                angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                angle -= 90;
                // The same pointer angle as in the hour branch, but here it drives the minute hand
                // directly in one-minute, 6-degree steps within (-360, 0].
                angle = (Mathf.Round(angle / 6.0f)) * 6.0f;

                if (angle > 0)
                {
                    angle -= 360;
                }

                // A jump of more than 180 degrees means the pointer crossed 12. Going clockwise,
                // -354 becomes 0, a difference of 354, so a lap is removed; going back, 0 becomes
                // -354 and a lap is added. After an hour drag, lastAngle holds that drag's in-lap
                // offset.
                if (lastAngle - angle > 180)
                {
                    fullRotations += 1.0f;
                }
                else if (angle - lastAngle > 180)
                {
                    fullRotations -= 1.0f;
                }



                // Example: one lap forward (fullRotations -1) with angle -90 gives -450, a quarter
                // past one, and the hour hand aims at -450 / 12 = -37.5 degrees.
                TOTAL_ROTATION = (360.0f * fullRotations) + angle;

                Quaternion rotGoalMinut = Quaternion.AngleAxis(TOTAL_ROTATION, Vector3.forward);
                handMinute.transform.localRotation = Quaternion.RotateTowards(handMinute.transform.localRotation, rotGoalMinut, 6);

                Quaternion rotGoalHour = Quaternion.AngleAxis(TOTAL_ROTATION / 12.0f, Vector3.forward);
                handHour.transform.localRotation = Quaternion.RotateTowards(handHour.transform.localRotation, rotGoalHour, 6);
                // Saved after the goals are set, so the next frame's crossing test compares
                // against this frame's angle.
                lastAngle = angle;

                Quaternion rotGoalOblaci = Quaternion.AngleAxis(-TOTAL_ROTATION / 24.0f, Vector3.forward);
                // Here TOTAL_ROTATION changes every frame, so the background follows the minute
                // hand continuously, turning at most 6 degrees per frame.
                oblaci.transform.rotation = Quaternion.RotateTowards(oblaci.transform.rotation, rotGoalOblaci, 6);
                float rotationZComp;
                rotationZComp = oblaci.transform.localRotation.eulerAngles.z;

                // The same band chain as in the hour branch.
                if (rotationZComp >= (360.0f - 30.0f / 2.0f) || rotationZComp < (30.0f / 2.0f))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos1, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos1, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (30.0f / 2.0f) && rotationZComp < (30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos2, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos2, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (30.0f + 30.0f / 2.0f) && rotationZComp < (2 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (2 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos3, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, -pos3, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (2 * 30.0f + 30.0f / 2.0f) && rotationZComp < (3 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (3 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (2 * 30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, pos4, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos4, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (3 * 30.0f + 30.0f / 2.0f) && rotationZComp < (4 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (4 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (3 * 30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos3, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos3, Moon.transform.localPosition.z), 0.1f);
                }
                else if ((rotationZComp >= (4 * 30.0f + 30.0f / 2.0f) && rotationZComp < (5 * 30.0f + 30.0f / 2.0f)) || (rotationZComp > (360.0f - (5 * 30.0f + 30.0f / 2.0f)) && rotationZComp <= (360.0f - (4 * 30.0f + 30.0f / 2.0f))))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos2, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos2, Moon.transform.localPosition.z), 0.1f);
                }
                else if (rotationZComp >= (5 * 30.0f + 30.0f / 2.0f) && rotationZComp < (6 * 30.0f + 30.0f / 2.0f))
                {
                    Sun.transform.localPosition = Vector3.Lerp(Sun.transform.localPosition, new Vector3(Sun.transform.localPosition.x, -pos1, Sun.transform.localPosition.z), 0.1f);
                    Moon.transform.localPosition = Vector3.Lerp(Moon.transform.localPosition, new Vector3(Moon.transform.localPosition.x, pos1, Moon.transform.localPosition.z), 0.1f);
                }


            }

        }




    }

    /// <summary>
    /// Calls GeneralManager.ClockDoublePlay when the pointer has moved more than 1.5 on any axis
    /// since the previous call, then stores the position. It is called only during drags, so a
    /// drag's first frame compares against where the last drag ended, or against the zero vector
    /// before any drag.
    /// </summary>
    public void MouseMove()
    {
        Vector3 tmp = Input.mousePosition;
        if (Mathf.Abs(tmp.x - lastMouseCoordinate.x) > 1.5f || Mathf.Abs(tmp.y - lastMouseCoordinate.y) > 1.5f || Mathf.Abs(tmp.z - lastMouseCoordinate.z) > 1.5f)
        {
            GeneralManager.ClockDoublePlay();
        }
        lastMouseCoordinate = Input.mousePosition;

    }
}
