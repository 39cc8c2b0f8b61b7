/*
 * A single camera controller places its camera once per frame from a small set of live values
 * (offset direction, distance, Euler angles, field of view) and three helper CameraTarget objects:
 * a target, a caster and an orbit center. GCMUpdate is the per-frame path. It updates the helpers,
 * re-applies the mode, advances the MoveCamera sequence (gca) and then the timed action (cat),
 * positions the camera for the current CameraState, and adds the shake offset last. Timed actions
 * capture their start values on their first step, interpolate with progress raised to pow, and run
 * their callback when finished. All timing uses unscaled time, so a timeScale of zero does not
 * stop camera motion.
 */
using System;
using UnityEngine;

public class GameCameraManager : MonoBehaviour
{
    /// <summary>
    /// Ready-made shake amounts of 0.1 units along Y or along X, matching the amount parameter of
    /// StartShake.
    /// </summary>
    public static Vector3 VShake = new Vector3(0, 0.1f, 0);
    public static Vector3 HShake = new Vector3(0.1f, 0, 0);
    /// <summary>
    /// One timed camera action. The starting method fills the to* fields, time and pow; the first
    /// Cat() step fills from, dir, dis, axis, angle, length and the from* values, then sets init.
    /// </summary>
    public class CameraAction
    {
        /// <summary>
        /// 移动 moves the position in a straight line, 自旋 blends angles, offset, FOV and distance,
        /// and 公旋 orbits a center; the combined kinds do both parts in the same step.
        /// </summary>
        public enum CameraActionType { 移动, 自旋, 公旋, 移动_自旋, 公旋_自旋 }
        public CameraActionType cat;

        /// <summary>
        /// Mode that Cat switches to, with the offset converted, while this action runs.
        /// </summary>
        public CameraState toCs;

        public float startTime;
        public float endTime;
        /// <summary>
        /// Duration in seconds; zero makes the action finish in the first Cat step.
        /// </summary>
        public float time;

        public bool init;

        /// <summary>
        /// For straight moves this is the start position; for orbits it is the vector from the
        /// center to the camera.
        /// </summary>
        public Vector3 from;
        public Vector3 to;
        public Vector3 dir;
        /// <summary>
        /// Straight moves: distance to the goal. Orbits: the end radius, from center to goal.
        /// </summary>
        public float dis;

        public Vector3 toOffset;
        public float toVer;
        public float toHor;
        public float toRot;
        public float toFov;
        public float toLen;

        /// <summary>
        /// Orbit center that is read every frame; when null, the fixed point centerV is used
        /// instead.
        /// </summary>
        public Transform centerT;
        public Vector3 centerV;
        public Vector3 axis;
        /// <summary>
        /// Orbit sweep in degrees around axis; length is the starting radius.
        /// </summary>
        public float angle;
        public float length;

        public Vector3 fromOffset;
        public float fromVer;
        public float fromHor;
        public float fromRot;
        public float fromFov;
        public float fromLen;

        /// <summary>
        /// Exponent applied to linear progress: with pow 2, half the time gives 0.25 of the motion.
        /// </summary>
        public float pow;
        public Action callBack;
    }
    /// <summary>
    /// 相机状态
    /// </summary>
    public enum CameraState {

        默认,
        锁定模式, // 旋转，看着目标
        上帝模式, // 旋转角度，调整拉开距离
        肩扛模式, // 沿朝向，调整拉开距离
        聚焦模式, // 沿朝位，调整拉开距离
    }

    /// <summary>
    /// A pending shake request that becomes the running _shake* values once delay reaches zero. A
    /// negative angle asks for a random yaw and random per-axis phases.
    /// </summary>
    public class ShakeAction
    {
        public Vector3 amount;
        public float angle;
        public float time;
        public float frequency;

        public float delay;
    }

    /// <summary>
    /// A temporary view change played in three phases; state is 0 not started, 1 easing in, 2
    /// holding, 3 easing back to the from* values.
    /// </summary>
    public class GameCameraAction
    {
        /// <summary>
        /// 0 adds the change_* values to the current ones in 上帝模式; any other value uses them as
        /// absolute targets in 肩扛模式.
        /// </summary>
        public int controlType;
        public Vector3 change_offset;
        public float change_ver;
        public float change_hor;
        public float change_rot;
        public float change_fov;
        public float in_time;
        public float hold_time;
        public float out_time;

        public byte state;

        /// <summary>
        /// Values captured when MoveCamera started; the out phase returns to them.
        /// </summary>
        public Vector3 fromOffset;
        public float fromVer;
        public float fromHor;
        public float fromRot;
        public float fromFov;
        public float fromLen;

        public Vector3 toOffset;
        public float toVer;
        public float toHor;
        public float toRot;
        public float toFov;
        public float toLen;

    }

    /// <summary>
    /// Values that ResetDefault and ReSetToGameCamera restore. Until SetDefault is called they keep
    /// these initializers: distance 0, angles 0, FOV 35.
    /// </summary>
    private float default_Distance = 0;
    private float default_Ver = 0;
    private float default_Hor = 0;
    private float default_Rot = 0;

    private Vector3 default_OffsetDir = new Vector3(0, 1, -1);
    private float default_Fov = 35;
    /// <summary>
    /// The target is what 锁定模式 and 聚焦模式 look at, the caster anchors the 上帝模式, 肩扛模式 and 聚焦模式
    /// positions, and the global center is the orbit center.
    /// </summary>
    private CameraTarget cameraTarget = null;
    private Transform cameraTargetT = null;

    private CameraTarget cameraCaster = null;
    private Transform cameraCasterT = null;

    private CameraTarget cameraGlobalCenter = null;
    private Transform cameraGlobalCenterT = null;

    private Camera uiCamera;

    /// <summary>
    /// Live values that GCMUpdate reads every frame. Ver, Hor and Rot are Euler x, y and z in
    /// degrees. Only OffsetDir's direction matters, scaled by Distance; it is world space in 上帝模式
    /// and relative to a rotating frame in 肩扛模式 and 聚焦模式.
    /// </summary>
    [SerializeField]
    private float Distance = 0;
    [SerializeField]
    private float Ver = 0;
    [SerializeField]
    private float Hor = 0;
    [SerializeField]
    private float Rot = 0;
    [SerializeField]
    private Vector3 OffsetDir = new Vector3(0, 1, -1);
    [SerializeField]
    private float Fov = 0;

    #region 状态
    /// <summary>
    /// state is the mode actually applied. State is its public copy: GCMUpdate passes State to
    /// _SetCameraState every frame, so assigning State switches the mode on the next frame.
    /// </summary>
    private CameraState state;
    [SerializeField]
    public CameraState State;

    /// <summary>
    /// Only one timed action exists at a time; every start method replaces it.
    /// </summary>
    private CameraAction cat = null;
    private ShakeAction sa = null;
    /// <summary>
    /// Running shake: a yaw-rotated amount, phase shifts per axis, total time, a timer counting
    /// down, and frequency in cycles per second.
    /// </summary>
    private Vector3 _shakeAmount;
    private float _phaseX;
    private float _phaseY;
    private float _phaseZ;
    private float _shakeTime;
    private float _shakeTimer;
    private float _shakeFrequency;
    /// <summary>
    /// Offset added to the position at the end of every GCMUpdate; zero when no shake runs.
    /// </summary>
    private Vector3 shakeVec = Vector3.zero;
    #endregion

    private GameCameraAction gca = null;

    public GameObject cameraCasterGo { get { return cameraCasterT.gameObject; } }
    public Vector3 offsetDir { get { return OffsetDir; } }
    public float distance { get { return Distance; } }
    public float ver { get { return Ver; } }
    public float hor { get { return Hor; } }
    public float rot { get { return Rot; } }
    public float fov { get { return Fov; } }

    /// <summary>
    /// Assigned in Awake, so it is null before that and refers to the most recently awakened
    /// instance.
    /// </summary>
    private static GameCameraManager _instance = null;
    public static GameCameraManager Instance
    {
        get { return _instance; }
    }

    // 转灵化相机
    private Vector3 pos { get { return transform.position; } set { transform.position = value; } }
    private Quaternion dir { get { return transform.rotation; } set { transform.rotation = value; } }

    public Vector3 forward { get { return gameObject.transform.forward; } }

    /// <summary>
    /// Awake builds a persistent "camera" parent with the three helpers under it, gives the caster
    /// a delay of 0.1 and a pow of 1, and loads the starting view. state starts at its first enum
    /// value, 默认, so the switch to 上帝模式 is not skipped and runs GCMUpdate once at once.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        GameObject cameraEmptyGo = new GameObject("camera");
        cameraEmptyGo.transform.position = Vector3.zero;
        DontDestroyOnLoad(cameraEmptyGo);

        // 三个目标物体
        cameraTarget = new CameraTarget("cameraTarget", cameraEmptyGo.transform);
        cameraTargetT = cameraTarget.gameObject.transform;
        GameObject.DontDestroyOnLoad(cameraTarget.gameObject);

        cameraCaster = new CameraTarget("cameraCaster", cameraEmptyGo.transform);
        cameraCasterT = cameraCaster.gameObject.transform;
        GameObject.DontDestroyOnLoad(cameraCaster.gameObject);

        cameraGlobalCenter = new CameraTarget("cameraGlobalCenter", cameraEmptyGo.transform);
        cameraGlobalCenterT = cameraGlobalCenter.gameObject.transform;
        GameObject.DontDestroyOnLoad(cameraGlobalCenter.gameObject);

        // 初始化
        SetUICamera();

        cat = null;
        gca = null;
        sa = null;

        cameraCaster.DelayTime = 0.1f;
        cameraCaster.Pow = 1;

        // Offset (0,2,-1.4), distance 18, Ver 55, Hor 0, Rot 0, FOV 45. These become the live
        // values only; the defaults keep their initializers.
        SetParam(new Vector3(0, 2, -1.4f), 18, 55, 0, 0, 45);
        SetCameraState(CameraState.上帝模式);
    }

    public void SetTarget(Transform target, bool imm = false)
    {
        cameraTarget.SetTarget(target, imm);
    }

    public void SetCaster(Transform caster, bool imm = false)
    {
        cameraCaster.SetTarget(caster, imm);
    }

    /// <summary>
    /// Both values are passed straight to the caster helper.
    /// </summary>
    public void SetDelayAndPow(float delayTime, float pow)
    {

        cameraCaster.DelayTime = delayTime;
        cameraCaster.Pow = pow;
    }

    /// <summary>
    /// Only stores the values; the view changes when ResetDefault or ReSetToGameCamera runs.
    /// </summary>
    public void SetDefault(Vector3 offsetDir, float distance, float ver, float hor, float rot, float fov)
    {
        default_OffsetDir = offsetDir;
        default_Distance = distance;
        default_Ver = ver;
        default_Hor = hor;
        default_Rot = rot;
        default_Fov = fov;
    }

    private void SetUICamera()
    {
        // If no active object is found at this path, uiCamera stays null and GetUICamera returns
        // null.
        GameObject uiCameraGo = GameObject.Find("UI/UICamera");
        if (uiCameraGo)
        {
            uiCamera = uiCameraGo.GetComponent<Camera>();
        }
    }

    public Camera GetUICamera()
    {
        return uiCamera;
    }

    /// <summary>
    /// Copies the defaults into the live values without cancelling cat or gca, so an action that is
    /// still running writes over them on its next step.
    /// </summary>
    public void ResetDefault()
    {
        OffsetDir = default_OffsetDir;

        Distance = default_Distance;
        Ver = default_Ver;
        Hor = default_Hor;
        Rot = default_Rot;
        Fov = default_Fov;
    }

    public void ReSetToGameCamera(float time = 0, float pow = 1, Action callback = null)
    {
        SetCameraState(CameraState.上帝模式);
        // RotateSelf from 上帝模式 keeps 上帝模式 as its mode. With the default time 0 it completes inside
        // this call and the callback fires before returning.
        RotateSelf(default_OffsetDir, default_Ver, default_Hor, default_Rot, default_Fov, default_Distance, time, pow, callback);
    }

    #region 参数

    /// <summary>
    /// 相机参数
    /// </summary>
    /// <param name="offsetDir"></param>
    /// <param name="distance"></param>
    /// <param name="ver"></param>
    /// <param name="hor"></param>
    public void SetParam(Vector3 offsetDir, float distance, float ver, float hor, float rot, float fov)
    {
        // Cancels the timed action and drops the MoveCamera sequence without its out phase, so the
        // new values stay.
        StopCat();
        gca = null;

        OffsetDir = offsetDir;

        Distance = distance;
        Ver = ver;
        Hor = hor;
        Rot = rot;
        Fov = fov;
    }

    #endregion

    /// <summary>
    /// 切换相机状态
    /// </summary>
    /// <param name="cs"></param>
    public void SetCameraState(CameraState cs, bool keep = false)
    {
        _SetCameraState(cs, keep);
    }

    /// <summary>
    /// With keep, OffsetDir is converted so the camera stays in the same place. Leaving 肩扛模式
    /// rotates it by the caster's rotation into world space, and entering that mode applies the
    /// inverse. 聚焦模式 does the same with the caster-to-target look rotation. With reset false, no
    /// GCMUpdate runs here, which lets GCMUpdate and Cat call this without recursion.
    /// </summary>
    private void _SetCameraState(CameraState cs, bool keep = false, bool reset = true)
    {
        // When the mode is unchanged, the call does nothing, State included.
        if (state == cs) return;
        State = cs;

        if (keep)
        {
            if (state == CameraState.肩扛模式)
            {
                OffsetDir = cameraCasterT.rotation * OffsetDir;
            }
            if (state == CameraState.聚焦模式)
            {
                OffsetDir = Quaternion.LookRotation(cameraTargetT.position - cameraCasterT.position, Vector3.up) * OffsetDir;
            }

            if (cs == CameraState.肩扛模式)
            {
                OffsetDir = Quaternion.Inverse(cameraCasterT.rotation) * OffsetDir;
            }

            if (cs == CameraState.聚焦模式)
            {
                OffsetDir = Quaternion.Inverse(Quaternion.LookRotation(cameraTargetT.position - cameraCasterT.position, Vector3.up)) * OffsetDir;
            }
        }

        state = cs;

        // 调整orbit至正确的值
        if (reset)
        {
            // Applies the new mode now rather than waiting for LateUpdate.
            GCMUpdate();
        }
    }

    #region 动作
    /// <summary>
    /// Moves the camera in a straight line to the world point `to`. 默认 and 锁定模式 are the modes in
    /// which GCMUpdate does not set the position itself, so the interpolated position survives the
    /// frame.
    /// </summary>
    public void Translate(Vector3 to, float time, float pow = 1, Action callback = null)
    {
        cat = new CameraAction();

        switch (state)
        {
            case CameraState.默认:
            case CameraState.上帝模式:
            case CameraState.肩扛模式:
                cat.toCs = CameraState.默认;
                break;
            case CameraState.锁定模式:
            case CameraState.聚焦模式:
                cat.toCs = CameraState.锁定模式;
                break;
        }

        cat.cat = CameraAction.CameraActionType.移动;
        cat.startTime = Time.unscaledTime;
        cat.endTime = cat.startTime + time;
        cat.time = time;

        cat.to = to;
        cat.pow = pow;

        cat.callBack = callback;

        // A zero time finishes the action, callback included, inside this GCMUpdate before the
        // method returns.
        if (time <= 0)
        {
            GCMUpdate();
        }
    }

    /// <summary>
    /// Blends offset, Euler angles, FOV and distance toward the given values. In 锁定模式, GCMUpdate
    /// runs LookAt after Cat, so the look-at rotation replaces the blended angles there. In 上帝模式
    /// all the blended values drive the pose.
    /// </summary>
    public void RotateSelf(Vector3 offset, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {
        cat = new CameraAction();

        switch (state)
        {
            case CameraState.默认:
            case CameraState.锁定模式:
                cat.toCs = CameraState.锁定模式;
                break;
            case CameraState.上帝模式:
            case CameraState.肩扛模式:
            case CameraState.聚焦模式:
                cat.toCs = CameraState.上帝模式;
                break;
        }

        cat.cat = CameraAction.CameraActionType.自旋;
        cat.startTime = Time.unscaledTime;
        cat.endTime = cat.startTime + time;
        cat.time = time;

        cat.toOffset = offset;
        cat.toVer = x_angle;
        cat.toHor = y_angle;
        cat.toRot = z_angle;
        cat.toFov = fov;
        cat.toLen = len;
        cat.pow = pow;

        cat.callBack = callback;

        if (time <= 0)
        {
            GCMUpdate();
        }
    }

    /// <summary>
    /// Orbits the camera so it ends at `to`. The center is the camera target when otherCenter is
    /// false, otherwise centerT if it is given, otherwise the fixed point centerV.
    /// </summary>
    private void _GlobalRotate(Vector3 to, float time = 0, float pow = 1, bool otherCenter = false, Transform centerT = null, Vector3 centerV = default(Vector3), Action callback = null)
    {
        cat = new CameraAction();

        switch (state)
        {
            case CameraState.默认:
            case CameraState.上帝模式:
            case CameraState.肩扛模式:
                cat.toCs = CameraState.默认;
                break;
            case CameraState.锁定模式:
            case CameraState.聚焦模式:
                cat.toCs = CameraState.锁定模式;
                break;
        }

        cat.cat = CameraAction.CameraActionType.公旋;
        cat.startTime = Time.unscaledTime;
        cat.endTime = cat.startTime + time;
        cat.time = time;

        if (otherCenter)
        {
            if (centerT != null)
            {
                cat.centerT = centerT;
            }
            else
            {
                cat.centerV = centerV;
                cat.centerT = null;
            }
        }
        else
        {
            cat.centerT = cameraTargetT;
        }

        cat.to = to;
        cat.pow = pow;

        cat.callBack = callback;

        if (time <= 0)
        {
            GCMUpdate();
        }
    }

    public void GlobalRotate(Vector3 to, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate(to, time, pow, false, null, Vector3.zero, callback);
    }

    public void GlobalRotateByTransform(Vector3 to, Transform center, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate(to, time, pow, true, center, Vector3.zero, callback);
    }

    public void GlobalRotateByVector3(Vector3 to, Vector3 center, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate(to, time, pow, true, null, center, callback);
    }

    /// <summary>
    /// Always runs in 默认, where GCMUpdate sets only the rotation, so both the moved position and
    /// the blended angles take effect. StopGameCameraAction first sets any running sequence to a
    /// finished hold phase.
    /// </summary>
    public void Translate_RotateSelf(Vector3 offset, Vector3 to, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {

        StopGameCameraAction();

        cat = new CameraAction();
        cat.toCs = CameraState.默认;

        cat.cat = CameraAction.CameraActionType.移动_自旋;
        cat.startTime = Time.unscaledTime;
        cat.endTime = cat.startTime + time;
        cat.time = time;

        cat.to = to;
        cat.toOffset = offset;
        cat.toVer = x_angle;
        cat.toHor = y_angle;
        cat.toRot = z_angle;
        cat.toFov = fov;
        cat.toLen = len;
        cat.pow = pow;

        cat.callBack = callback;

        if (time <= 0)
        {
            GCMUpdate();
        }
    }

    /// <summary>
    /// The same center rules as _GlobalRotate, combined with the blended rotation, offset, FOV and
    /// distance of RotateSelf; it always runs in 默认.
    /// </summary>
    private void _GlobalRotate_RotateSelf(Vector3 to, Vector3 offset, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, bool otherCenter = false, Transform centerT = null, Vector3 centerV = default(Vector3), Action callback = null)
    {
        StopGameCameraAction();

        cat = new CameraAction();
        cat.toCs = CameraState.默认;

        cat.cat = CameraAction.CameraActionType.公旋_自旋;
        cat.startTime = Time.unscaledTime;
        cat.endTime = cat.startTime + time;
        cat.time = time;

        if (otherCenter)
        {
            if (centerT != null)
            {
                cat.centerT = centerT;
            }
            else
            {
                cat.centerV = centerV;
                cat.centerT = null;
            }
        }
        else
        {
            cat.centerT = cameraTargetT;
        }

        cat.to = to;
        cat.toOffset = offset;
        cat.toVer = x_angle;
        cat.toHor = y_angle;
        cat.toRot = z_angle;
        cat.toFov = fov;
        cat.toLen = len;
        cat.pow = pow;

        cat.callBack = callback;

        if (time <= 0)
        {
            GCMUpdate();
        }
    }

    public void GlobalRotate_RotateSelf(Vector3 to, Vector3 offset, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate_RotateSelf(to, offset, x_angle, y_angle, z_angle, fov, len, time, pow, false, null, Vector3.zero, callback);
    }

    public void GlobalRotate_RotateSelfByTransform(Vector3 to, Vector3 offset, Transform center, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate_RotateSelf(to, offset, x_angle, y_angle, z_angle, fov, len, time, pow, true, center, Vector3.zero, callback);
    }

    public void GlobalRotate_RotateSelfByVector3(Vector3 to, Vector3 offset, Vector3 center, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {
        _GlobalRotate_RotateSelf(to, offset, x_angle, y_angle, z_angle, fov, len, time, pow, true, null, center, callback);
    }

    /// <summary>
    /// Drops the action where it stands; its callback is not invoked.
    /// </summary>
    public void StopCat()
    {
        cat = null;
    }

    /// <summary>
    /// Advances the timed action by one frame. Start values are captured on this first step, not
    /// when the action was created, so they are whatever the camera showed on that frame.
    /// </summary>
    private void Cat()
    {
        if (cat == null) return;

        if (!cat.init)
        {
            cat.init = true;

            switch (cat.cat)
            {
                case CameraAction.CameraActionType.移动:
                case CameraAction.CameraActionType.移动_自旋:
                    // Already at the goal: the action is dropped without its callback, and for
                    // 移动_自旋 its rotation part is dropped as well.
                    if (cat.to == pos)
                    {
                        cat = null;
                        return;
                    }

                    cat.from = pos;
                    cat.dir = (cat.to - pos).normalized;
                    cat.dis = Vector3.Distance(cat.to, pos);

                    break;
                case CameraAction.CameraActionType.公旋:
                case CameraAction.CameraActionType.公旋_自旋:
                    // A Unity object converts to false when it is unassigned or destroyed, so a
                    // destroyed center falls back to centerV.
                    if (cat.centerT)
                    {
                        cameraGlobalCenter.SetTarget(cat.centerT);
                        cameraGlobalCenterT.position = cat.centerT.position;
                    }
                    else
                    {
                        cameraGlobalCenter.SetTarget(null);
                        cameraGlobalCenterT.position = cat.centerV;
                    }

                    // A zero-length start or end vector leaves no orbit to compute, so the action
                    // is dropped without its callback.
                    if (cameraGlobalCenterT.position == pos || cat.to == pos || cameraGlobalCenterT.position == cat.to)
                    {
                        cat = null;
                        return;
                    }

                    // Example: the camera is at (10,0,0) and the goal at (0,0,5) from the center.
                    // The angle is 90°, the axis is (0,-10,0), and the radius runs from 10 to 5;
                    // at p 0.5 that gives 45° and a radius of 7.5.
                    cat.from = pos - cameraGlobalCenterT.position;
                    cat.length = cat.from.magnitude;
                    cat.dir = (cat.to - cameraGlobalCenterT.position).normalized;
                    cat.dis = Vector3.Distance(cat.to, cameraGlobalCenterT.position);

                    cat.axis = Vector3.Cross(cat.from, cat.dir);

                    // The cross product is zero when the start and end directions are parallel;
                    // world up is then used as the turning axis.
                    if (cat.axis == Vector3.zero)
                    {
                        cat.axis = Vector3.up;
                    }

                    // Acos returns radians; dividing by PI and multiplying by 180 gives degrees.
                    // The clamp keeps rounding error out of Acos's domain.
                    cat.angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(cat.from.normalized, cat.dir), -1, 1)) / Mathf.PI * 180;
                    break;
            }

            switch (cat.cat)
            {
                case CameraAction.CameraActionType.公旋_自旋:
                case CameraAction.CameraActionType.移动_自旋:
                case CameraAction.CameraActionType.自旋:
                    // Angles come from the transform and FOV from the Camera component, not from
                    // the Ver/Hor/Rot/Fov fields, so the blend starts from what is on screen.
                    cat.fromOffset = OffsetDir;
                    cat.fromVer = this.dir.eulerAngles.x;
                    cat.fromHor = this.dir.eulerAngles.y;
                    cat.fromRot = this.dir.eulerAngles.z;
                    cat.fromFov = GetComponent<Camera>().fieldOfView;
                    cat.fromLen = Distance;
                    break;
            }
        }

        if (state != cat.toCs)
        {
            _SetCameraState(cat.toCs, true, false);	// 这里只是临时切换模式，实际上后面cat会刷新相机状态
        }

        float p;
        bool countEnd = false;
        // Exactly zero skips the division and completes in this step.
        if (cat.time == 0)
        {
            p = 1;
            countEnd = true;
        }
        else
        {
            float now = Time.unscaledTime;
            p = (now - cat.startTime) / cat.time;

            if (p >= 1)
            {
                p = 1;
                countEnd = true;
            }
        }

        // pow shapes the pace: with pow 2, p 0.5 becomes 0.25 (slow start); with pow 0.5, it
        // becomes about 0.71.
        p = Mathf.Pow(p, cat.pow);
        switch (cat.cat)
        {
            case CameraAction.CameraActionType.移动:
            case CameraAction.CameraActionType.移动_自旋:
                pos = cat.from + cat.dis * p * cat.dir;
                break;
            case CameraAction.CameraActionType.公旋:
            case CameraAction.CameraActionType.公旋_自旋:

                // Turns the start vector by angle·p around the axis, scales it to a radius blended
                // from length to dis, and adds the center's current position, so a moving center
                // carries the orbit along.
                pos = (Quaternion.AngleAxis(cat.angle * p, cat.axis) * cat.from).normalized * ((cat.dis - cat.length) * p + cat.length) + cameraGlobalCenterT.position;
                break;
        }

        switch (cat.cat)
        {
            case CameraAction.CameraActionType.公旋_自旋:
            case CameraAction.CameraActionType.移动_自旋:
            case CameraAction.CameraActionType.自旋:
                // Angles are blended as plain numbers: fromHor 350 to toHor 10 sweeps down through
                // 180 instead of crossing 0.
                dir = Quaternion.Euler(
                    (cat.toVer - cat.fromVer) * p + cat.fromVer,
                    (cat.toHor - cat.fromHor) * p + cat.fromHor,
                    (cat.toRot - cat.fromRot) * p + cat.fromRot);

                // Reading the angles back stores the 0–360 values Unity returns, so later blends
                // start from the same range.
                Vector3 rot = dir.eulerAngles;

                OffsetDir = cat.fromOffset + (cat.toOffset - cat.fromOffset) * p;
                Ver = rot.x;
                Hor = rot.y;
                Rot = rot.z;
                Fov = cat.fromFov + (cat.toFov - cat.fromFov) * p;
                Distance = cat.fromLen + (cat.toLen - cat.fromLen) * p;
                break;
        }

        if (countEnd)
        {
            // The callback is taken and cat cleared before the call, so a callback that starts a
            // new action keeps it.
            Action c = cat.callBack;
            cat = null;
            if (c != null)
            {
                c();
            }
        }
    }
    #endregion

    #region 震屏
    /// <summary>
    /// Replaces any shake. amount is turned about world up by angle; a negative angle picks a
    /// random yaw and random phases. frequency is in cycles per second, and delay is in seconds of
    /// unscaled time.
    /// </summary>
    public void StartShake(Vector3 amount, float angle, float time, float frequency = 15, float delay = 0)
    {
        EndShake();

        sa = new ShakeAction();
        sa.amount = amount;
        sa.angle = angle;
        sa.time = time;
        sa.frequency = frequency;
        sa.delay = delay;
    }

    public void EndShake()
    {
        sa = null;
        _shakeTime = _shakeTimer = 0;
        shakeVec = Vector3.zero;
    }

    /// <summary>
    /// Turns the pending ShakeAction into running shake values once its delay runs out. The period
    /// is 1/frequency seconds: 15 gives about 0.067.
    /// </summary>
    private void delayShake()
    {
        // One cycle lasts 1/frequency seconds; 15 gives about 0.067.
        float period = 1 / sa.frequency;

        if (sa.angle < 0)
        {
            // The integer overload of Random.Range picks a whole yaw from 0 to 359.
            sa.angle = UnityEngine.Random.Range(0, 360);
            _shakeAmount = Quaternion.AngleAxis(sa.angle, Vector3.up) * sa.amount;
            _phaseX = UnityEngine.Random.Range(0f, period);
            _phaseY = UnityEngine.Random.Range(0f, period);
            _phaseZ = UnityEngine.Random.Range(0f, period);
        }
        else
        {
            _shakeAmount = Quaternion.AngleAxis(sa.angle, Vector3.up) * sa.amount;
            // A phase of one full period matches a phase of zero after TriF wraps, so all three
            // axes move in step.
            _phaseX = period;
            _phaseY = period;
            _phaseZ = period;
        }

        // Clearing sa ends the delay countdown; from now on only the timer drives the shake.
        _shakeTime = _shakeTimer = sa.time;
        _shakeFrequency = sa.frequency;
        sa = null;
    }

    /// <summary>
    /// Triangle wave with peak a and period T, using t wrapped into one period. It gives a at time
    /// 0, -a at T/2 and a again at T. Example: a 0.1, time T/4 gives 2·0.1·0.5−0.1 = 0.
    /// </summary>
    private float TriF(float t, float a, float T)
    {
        float time = t - (int)(t / T) * T;
        return 2 * a * Mathf.Abs(1 - (2 / T) * time) - a;
    }

    /// <summary>
    /// Counts down the pending delay, then builds this frame's offset. k is the fraction of time
    /// left, read before the decrement, so amplitude fades linearly from full to zero.
    /// </summary>
    private void ShakeActionUpdate()
    {
        if (sa != null)
        {
            sa.delay -= Time.unscaledDeltaTime;

            if (sa.delay <= 0)
            {
                delayShake();
            }
        }

        if (_shakeTimer > 0)
        {
            float k = _shakeTimer / _shakeTime;
            _shakeTimer -= Time.unscaledDeltaTime;

            float mx = _shakeAmount.x * k;
            float my = _shakeAmount.y * k;
            float mz = _shakeAmount.z * k;

            // The remaining timer serves as the wave's clock, shifted per axis by the phases.
            float weight = _shakeTimer;
            float weightX = weight + _phaseX;
            float weightY = weight + _phaseY;
            float weightZ = weight + _phaseZ;

            float period = 1 / _shakeFrequency;
            // An extra push along the camera's forward axis at half the overall amplitude.
            float forward = _shakeAmount.magnitude * k * 0.5f;

            shakeVec =
            new Vector3(
                        TriF(weightX, mx, period),
                        TriF(weightY, my, period),
                        TriF(weightZ, mz, period))
                        + this.transform.forward * TriF(weight, forward, period);

            // EndShake zeroes shakeVec, so the last frame adds no offset.
            if (_shakeTimer <= 0)
            {
                EndShake();
            }
        }
    }
    #endregion

    #region 游戏动作

    /// <summary>
    /// Snaps to the defaults at once (time 0 finishes inside ReSetToGameCamera), picks the mode,
    /// records the from* and to* values, and leaves the phases to GameCameraActionUpdate on later
    /// frames. Example with controlType 0: Ver 55 and change_ver 10 give toVer 65.
    /// </summary>
    public void MoveCamera(int controlType, Vector3 change_offset, float change_ver, float change_hor, float change_rot, float change_fov, float change_len, float in_time, float hold_time, float out_time)
    {
        ReSetToGameCamera(0, 1);
        gca = null;

        if (controlType == 0)
        {
            SetCameraState(CameraState.上帝模式);
        }
        else
        {
            // keep is false here, so OffsetDir is taken as relative to the caster's frame without
            // conversion.
            SetCameraState(CameraState.肩扛模式);
        }

        gca = new GameCameraAction();
        gca.controlType = controlType;

        gca.change_offset = change_offset;
        gca.change_ver = change_ver;
        gca.change_hor = change_hor;
        gca.change_rot = change_rot;
        gca.change_fov = change_fov;
        gca.in_time = in_time;
        gca.hold_time = hold_time;
        gca.out_time = out_time;

        gca.state = 0;

        gca.fromOffset = OffsetDir;
        gca.fromVer = Ver;
        gca.fromHor = Hor;
        gca.fromRot = Rot;
        gca.fromFov = Fov;
        gca.fromLen = Distance;

        if (controlType == 0)
        {
            gca.toOffset = OffsetDir + change_offset;
            gca.toVer = Ver + change_ver;
            gca.toHor = Hor + change_hor;
            gca.toRot = Rot + change_rot;
            gca.toFov = Fov + change_fov;
            gca.toLen = Distance + change_len;
        }
        else
        {
            gca.toOffset = change_offset;
            gca.toVer = change_ver;
            gca.toHor = change_hor;
            gca.toRot = change_rot;
            gca.toFov = change_fov;
            gca.toLen = change_len;
        }

        StopCat();	// 不需要清空位移
    }

    /// <summary>
    /// Drops the sequence without its out phase, then blends in 上帝模式, which RotateSelf keeps as its
    /// mode.
    /// </summary>
    public void MoveSlow(Vector3 offset, float x_angle, float y_angle, float z_angle, float fov, float len, float time = 0, float pow = 1, Action callback = null)
    {
        gca = null;
        SetCameraState(CameraState.上帝模式);
        RotateSelf(offset, x_angle, y_angle, z_angle, fov, len, time, pow, callback);
    }
    /// <summary>
    /// 调用后立即结束滤镜并归位至default状态
    /// </summary>
    public void StopGameCameraAction()
    {
        // Phases 0–2 jump to a finished hold, so the next GameCameraActionUpdate starts the out
        // blend over out_time. A sequence already in phase 3 keeps running.
        if (gca == null)
            return;

        if (gca.state < 3)
        {
            gca.state = 2;
            gca.hold_time = 0;
        }
    }

    /// <summary>
    /// The phase checks are consecutive ifs, so several phases can pass in one frame; an in_time of
    /// 0 reaches the hold phase in the same call.
    /// </summary>
    void GameCameraActionUpdate()
    {
        if (gca != null)
        {
            if (gca.state == 0)
            {
                gca.state = 1;

                RotateSelf(gca.toOffset, gca.toVer, gca.toHor, gca.toRot, gca.toFov, gca.toLen, gca.in_time);
                // RotateSelf with time 0 runs GCMUpdate, which re-enters this method and can
                // finish or clear the sequence, so gca is checked again.
                if (gca == null)
                    return;
            }

            if (gca.state == 1)
            {
                gca.in_time -= Time.unscaledDeltaTime;
                if (gca.in_time <= 0)
                {
                    gca.state = 2;
                }
            }

            if (gca.state == 2)
            {
                gca.hold_time -= Time.unscaledDeltaTime;
                if (gca.hold_time <= 0)
                {
                    gca.state = 3;
                    RotateSelf(gca.fromOffset, gca.fromVer, gca.fromHor, gca.fromRot, gca.fromFov, gca.fromLen, gca.out_time);
                    if (gca == null)
                        return;
                }
            }

            if (gca.state == 3)
            {
                gca.out_time -= Time.unscaledDeltaTime;
                if (gca.out_time <= 0)
                {
                    // Cleared before the reset because that reset's GCMUpdate re-enters this
                    // method.
                    gca = null;
                    ReSetToGameCamera();
                }
            }
        }
    }
    #endregion


    #region 生命周期
    public void GCMUpdate()
    {
        // Helpers update first, so every placement below uses this frame's positions.
        cameraCaster.Update();
        cameraTarget.Update();
        cameraGlobalCenter.Update();

        _SetCameraState(State, false, false); 	// 不自动校正，保证接下来的计算正确
        GameCameraActionUpdate();
        Cat();				// 标准运镜逻辑

        // Cat may have switched the mode through toCs; copying it back keeps the next frame's
        // _SetCameraState(State) from undoing that.
        State = state;		// 备份

        GetComponent<Camera>().fieldOfView = Fov;

        switch (state)
        {
            case CameraState.默认:
                // Only the rotation is set here; the position stays wherever actions or earlier
                // frames left it.
                dir = Quaternion.Euler(Ver, Hor, Rot);
                break;
            case CameraState.锁定模式:
                // The angles are read back after LookAt so a later switch or RotateSelf starts
                // from this view.
                this.transform.LookAt(cameraTargetT);
                Vector3 rot1 = this.dir.eulerAngles;
                Ver = rot1.x;
                Hor = rot1.y;
                Rot = rot1.z;
                break;
            case CameraState.上帝模式:
                pos = cameraCasterT.position + OffsetDir.normalized * Distance;
                dir = Quaternion.Euler(Ver, Hor, Rot);
                break;
            case CameraState.肩扛模式:
                // OffsetDir is relative to the caster's rotation. Example: caster yaw 90°, offset
                // (0,1,-1) becomes (-1,1,0); with distance 18 the camera sits about (-12.7,12.7,0)
                // from the caster.
                dir = cameraCasterT.rotation;

                Vector3 offset3 = dir * OffsetDir;
                pos = cameraCasterT.position + offset3.normalized * Distance;

                Vector3 rot3 = this.dir.eulerAngles;
                Ver = rot3.x;
                Hor = rot3.y;
                Rot = rot3.z;
                break;
            case CameraState.聚焦模式:
                // With caster and target at the same point there is no direction to build the
                // frame from, so the camera keeps last frame's pose.
                if (cameraTargetT.position == cameraCasterT.position)
                {
                }
                else
                {
                    Vector3 offset2 = Quaternion.LookRotation(cameraTargetT.position - cameraCasterT.position, Vector3.up) * OffsetDir;

                    pos = cameraCasterT.position + offset2.normalized * Distance;
                    this.transform.LookAt(cameraTargetT);

                    Vector3 rot2 = this.dir.eulerAngles;
                    Ver = rot2.x;
                    Hor = rot2.y;
                    Rot = rot2.z;
                }
                break;
        }

        // Shake runs after placement so its offset sits on top of the final pose.
        ShakeActionUpdate();
        pos += shakeVec;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so movement of the followed objects this frame is
    /// already applied.
    /// </summary>
    public void LateUpdate()
    {
        GCMUpdate();
    }

    #endregion 
}
