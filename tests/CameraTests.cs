/*
 * Builds a GameObject tagged MainCamera carrying Camera and GameCameraManager, steps EngineLoop
 * with fixed frame times, and compares position, rotation, fov and CameraState against values
 * worked out from each call's target, duration and easing power. Timed moves report back through
 * an optional callback that runs once at their end, and a new move replaces one that has not
 * finished. Positions are compared with WorldTests.Near, brought in by the static using. The
 * map-editor test drives MapEditorCameraControl through Input axes and the right mouse button
 * instead of method calls.
 */
using UnityEngine;
using Xunit;
using static WorldTests;
using CS = GameCameraManager.CameraState;

// The game camera (GameCameraManager, CameraTarget) and the map-editor camera, run by the stand-in's frames.
public class CameraTests
{
    /// <summary>
    /// The default offset direction from the caster; at distance 18 the camera starts at (0, 2,
    /// -1.4).normalized * 18, about (0, 14.75, -10.32) from the caster.
    /// </summary>
    static readonly Vector3 StartOffset = new Vector3(0, 2, -1.4f);

    static GameCameraManager Cam()
    {
        // Reset comes before the object is created, so Instance and objects left by earlier tests
        // do not survive into the new camera.
        EngineLoop.Reset();
        GameObject go = new GameObject("Main Camera", typeof(Camera), typeof(GameCameraManager));
        go.tag = "MainCamera";
        return go.GetComponent<GameCameraManager>();
    }

    [Fact]
    public void GameCameraStartsInGodModeAndFollowsTheCaster()
    {
        EngineLoop.Reset();
        GameObject ui = new GameObject("UI");
        GameObject uiCam = new GameObject("UICamera", typeof(Camera));
        uiCam.transform.SetParent(ui.transform);
        GameObject go = new GameObject("Main Camera", typeof(Camera), typeof(GameCameraManager));
        go.tag = "MainCamera";
        GameCameraManager gcm = GameCameraManager.Instance;
        Assert.Same(go.GetComponent<GameCameraManager>(), gcm);
        Assert.Same(uiCam.GetComponent<Camera>(), gcm.GetUICamera());
        // Creating the manager also builds a "camera" object with three children, and finds the
        // UICamera under the UI object.
        Assert.Equal(3, GameObject.Find("camera").transform.childCount);

        EngineLoop.Frame();
        Near(StartOffset.normalized * 18, go.transform.position);
        Assert.True(Quaternion.Euler(55, 0, 0) == go.transform.rotation);
        Assert.Equal(45f, Camera.main.fieldOfView);
        Assert.Equal(CS.上帝模式, gcm.State);

        GameObject hero = new GameObject("hero");
        hero.transform.position = new Vector3(4, 0, 0);
        gcm.SetCaster(hero.transform, true);
        EngineLoop.Frame();
        Near(hero.transform.position + StartOffset.normalized * 18, go.transform.position);

        // After a scene load the camera and its caster object are still alive, while the hero
        // created in the scene is destroyed.
        EngineLoop.LoadScene();
        Assert.True(go && gcm.cameraCasterGo);
        Assert.False(hero);
    }

    [Fact]
    public void MovesEaseWithPowAndCallBackOnceAtTheEnd()
    {
        GameCameraManager gcm = Cam();
        Transform t = gcm.transform;
        EngineLoop.Frame(0.25f);
        Vector3 from = t.position, to = from + new Vector3(8, 0, 0);
        int calls = 0, dropped = 0;
        // Time 1 s with pow 2 eases as t squared; two frames of 0.25 s give 0.5 squared = 0.25 of
        // the 8-unit move, and the state turns to CS.默认 while the move runs.
        gcm.Translate(to, 1, 2, () => calls++);
        EngineLoop.Frames(2, 0.25f);
        Near(from + new Vector3(2, 0, 0), t.position); // half the time at pow 2: a quarter of the way
        Assert.Equal(CS.默认, gcm.State);
        Assert.Equal(0, calls);
        // Four more frames pass the 1 s duration; the camera sits exactly at the target and the
        // callback has fired once.
        EngineLoop.Frames(4, 0.25f);
        Near(to, t.position);
        Assert.Equal(1, calls);

        gcm.Translate(new Vector3(0, 0, -10), 0, 1, () => calls++); // time 0 applies at once
        Near(new Vector3(0, 0, -10), t.position);
        Assert.Equal(2, calls);
        gcm.Translate(t.position, 1, 1, () => dropped++); // replaced before it runs, so never called back
        gcm.GlobalRotate(new Vector3(20, 0, 0), 1, 1, () => calls++); // replaces it
        EngineLoop.Frames(2, 0.25f);
        Near(new Vector3(10.6066f, 0, -10.6066f), t.position); // half of 90 degrees, radius 10 -> 20 halfway
        EngineLoop.Frames(4, 0.25f);
        Near(new Vector3(20, 0, 0), t.position);
        Assert.Equal(3, calls);
        // Orbiting moves only the position; the rotation keeps the starting 55-degree pitch.
        Assert.True(Quaternion.Euler(55, 0, 0) == t.rotation);

        // With time 0 both orbit variants jump straight to the target and call back at once;
        // ByTransform takes its centre from the transform's position.
        gcm.GlobalRotateByVector3(new Vector3(0, 0, 15), new Vector3(0, 0, 5), 0, 1, () => calls++);
        Near(new Vector3(0, 0, 15), t.position);
        GameObject center = new GameObject("center");
        center.transform.position = new Vector3(0, 0, 20);
        gcm.GlobalRotateByTransform(new Vector3(5, 0, 20), center.transform, 0, 1, () => calls++);
        Near(new Vector3(5, 0, 20), t.position);
        gcm.GlobalRotate(t.position, 1, 1, () => dropped++); // target equals the camera: dropped
        EngineLoop.Frames(6, 0.25f);
        // Five callbacks: the three earlier ones plus the two immediate orbits; neither replaced
        // nor dropped requests ever call back.
        Assert.Equal(5, calls);
        Assert.Equal(0, dropped);

        // With time 0 the combined calls set position, Euler angles and fov together and leave the
        // state at CS.默认.
        gcm.Translate_RotateSelf(StartOffset, new Vector3(1, 2, 3), 10, 20, 0, 50, 9, 0, 1, () => calls++);
        Near(new Vector3(1, 2, 3), t.position);
        Assert.True(Quaternion.Euler(10, 20, 0) == t.rotation);
        Assert.Equal(50f, gcm.GetComponent<Camera>().fieldOfView, 3);
        gcm.GlobalRotate_RotateSelf(new Vector3(3, 2, 1), StartOffset, 20, 30, 0, 40, 9, 0, 1, () => calls++);
        Near(new Vector3(3, 2, 1), t.position);
        Assert.True(Quaternion.Euler(20, 30, 0) == t.rotation);
        Assert.Equal(CS.默认, gcm.State);
        Assert.Equal(7, calls);

        gcm.Translate(new Vector3(1, 1, 4), 0);
        gcm.GlobalRotateByVector3(new Vector3(2, 2, 8), Vector3.zero, 1); // arms in line: their dot product rounds past 1
        EngineLoop.Frames(2, 0.25f);
        // Centre at the origin and both points on one line, so the orbit reduces to a straight
        // move: radius from |(1, 1, 4)| ≈ 4.24 to ≈ 8.49, halfway ≈ 6.36 along the same direction,
        // which is (1.5, 1.5, 6) rather than NaN.
        Near(new Vector3(1.5f, 1.5f, 6), t.position);
    }

    [Fact]
    public void RotateSelfBlendsAnglesFovDistanceAndOffset()
    {
        GameCameraManager gcm = Cam();
        EngineLoop.Frame(0.25f);
        int calls = 0;
        // Start values: pitch 55, yaw 0, fov 45, distance 18, offset (0, 2, -1.4); at pow 1 over 1
        // s, half the time gives pitch 42.5, yaw 45, fov 52.5, distance 14 and offset (0, 1.5,
        // -1.2).
        gcm.RotateSelf(new Vector3(0, 1, -1), 30, 90, 0, 60, 10, 1, 1, () => calls++);
        EngineLoop.Frames(2, 0.25f);
        Assert.True(Quaternion.Euler(42.5f, 45, 0) == gcm.transform.rotation);
        Assert.Equal(52.5f, gcm.fov, 3);
        Near(new Vector3(0, 1.5f, -1.2f).normalized * 14, gcm.transform.position);
        // Past the duration the target values hold, the state returns to CS.上帝模式 and the callback
        // has run once.
        EngineLoop.Frames(3, 0.25f);
        Assert.True(Quaternion.Euler(30, 90, 0) == gcm.transform.rotation);
        Near(new Vector3(0, 1, -1).normalized * 10, gcm.transform.position);
        Assert.Equal(CS.上帝模式, gcm.State);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ModesPlaceTheCameraAndKeepHoldsTheWorldOffset()
    {
        GameCameraManager gcm = Cam();
        Transform t = gcm.transform;
        GameObject hero = new GameObject("hero");
        hero.transform.position = new Vector3(3, 0, 0);
        hero.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Target and caster are the same hero at (3, 0, 0), facing yaw 90; in CS.上帝模式 the offset
        // stays in world space and ignores that rotation.
        gcm.SetTarget(hero.transform, true);
        gcm.SetCaster(hero.transform, true);
        EngineLoop.Frame();
        Vector3 p = t.position;
        Near(hero.transform.position + StartOffset.normalized * 18, p);

        // Switching with true keeps the current position and takes the caster's rotation.
        gcm.SetCameraState(CS.肩扛模式, true);
        Near(p, t.position);
        Assert.True(hero.transform.rotation == t.rotation);
        hero.transform.rotation = Quaternion.Euler(0, 180, 0); // the camera turns with the caster
        EngineLoop.Frame();
        // Turning the caster from yaw 90 to 180 swings the camera 90 degrees around it.
        Near(hero.transform.position + Quaternion.Euler(0, 90, 0) * (p - hero.transform.position), t.position);
        gcm.SetCameraState(CS.上帝模式, true);
        // Going back to CS.上帝模式 keeps the swung offset instead of restoring the world offset.
        Near(hero.transform.position + Quaternion.Euler(0, 90, 0) * (p - hero.transform.position), t.position);

        gcm.Translate(new Vector3(0, 5, 0), 0);
        gcm.SetCameraState(CS.锁定模式); // keeps its place, looks at the target
        Near(new Vector3(0, 5, 0), t.position);
        Near((hero.transform.position - t.position).normalized, t.forward);

        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(10, 0, 0);
        Transform caster = new GameObject("caster").transform;
        gcm.SetCaster(caster, true);
        gcm.SetTarget(target.transform, true);
        EngineLoop.Frame();
        gcm.SetParam(StartOffset, 18, 0, 0, 0, 45);
        gcm.SetCameraState(CS.聚焦模式); // offset turned toward the target, from the caster
        // Caster at the origin, target at +x: yaw 90 turns (0, 2, -1.4) into (-1.4, 2, 0), placing
        // the camera behind the caster relative to the target.
        Near(new Vector3(-1.4f, 2, 0).normalized * 18, t.position);
        Near((target.transform.position - t.position).normalized, t.forward);

        gcm.SetCameraState(CS.上帝模式);
        caster.rotation = Quaternion.Euler(0, 60, 0); // caster and target turned differently
        EngineLoop.Frame();
        p = t.position;
        // The caster now faces yaw 60 while the target lies elsewhere; switching with true still
        // leaves the position unchanged.
        gcm.SetCameraState(CS.肩扛模式, true);
        Near(p, t.position);
    }

    [Fact]
    public void FollowTargetsGlideWithDelayAndPowAndSnapOnLongJumps()
    {
        GameCameraManager gcm = Cam();
        Transform caster = gcm.cameraCasterGo.transform;
        GameObject hero = new GameObject("hero");
        hero.transform.position = new Vector3(4, 0, 0);
        // Delay 1 s and pow 2 for the follow helper; after 0.5 s it covers 0.25 of the 4-unit gap,
        // reaching (1, 0, 0), and the camera keeps the start offset from the helper rather than
        // from the hero.
        gcm.SetDelayAndPow(1, 2);
        gcm.SetCaster(hero.transform);
        EngineLoop.Frames(2, 0.25f);
        Near(new Vector3(1, 0, 0), caster.position);
        Near(caster.position + StartOffset.normalized * 18, gcm.transform.position);
        EngineLoop.Frames(2, 0.25f);
        Near(hero.transform.position, caster.position);
        // A 36-unit jump is not eased: within 0.5 s the helper already sits on the hero.
        hero.transform.position = new Vector3(40, 0, 0);
        EngineLoop.Frames(2, 0.25f);
        Near(hero.transform.position, caster.position);
    }

    [Fact]
    public void ShakeWaitsItsDelayFadesAndEnds()
    {
        GameCameraManager gcm = Cam();
        EngineLoop.Frame(0.1f);
        Vector3 rest = gcm.transform.position;
        // Two frames of 0.1 s total 0.2 s, under the 0.25 s wait, so the camera has not moved yet.
        gcm.StartShake(new Vector3(0, 1, 0), 0, 1, 15, 0.25f);
        EngineLoop.Frames(2, 0.1f);
        Near(rest, gcm.transform.position);
        float early = 0;
        for (int i = 0; i < 10; i++)
        {
            float k = 1 - i * 0.1f; // amplitude share sampled before this frame
            EngineLoop.Frame(0.1f);
            float d = (gcm.transform.position - rest).magnitude;
            Assert.True(d <= 1.5f * k + 1e-3f, "frame " + i + ": " + d);
            if (i < 2) early = Mathf.Max(early, d);
        }
        // At least one of the first two shaking frames moves the camera by more than 0.4, so the
        // bound in the loop above is not met just by standing still.
        Assert.True(early > 0.4f);
        // Once the fade ends the camera returns exactly to its resting position.
        EngineLoop.Frames(2, 0.1f);
        Near(rest, gcm.transform.position);

        gcm.StartShake(new Vector3(1, 0, 0), -1, 5);
        EngineLoop.Frame(0.1f);
        Assert.True((gcm.transform.position - rest).magnitude > 1e-4f);
        // EndShake stops a running shake, and the following frame puts the camera back at rest.
        gcm.EndShake();
        EngineLoop.Frame(0.1f);
        Near(rest, gcm.transform.position);
    }

    [Fact]
    public void MoveCameraRunsInHoldAndOutThenReturnsToTheDefault()
    {
        GameCameraManager gcm = Cam();
        Vector3 defaultPos = new Vector3(0, 1, -1).normalized * 10;
        // Default offset (0, 1, -1) at distance 10, pitch 40, fov 50; the defaultPos above is that
        // offset scaled to length 10.
        gcm.SetDefault(new Vector3(0, 1, -1), 10, 40, 0, 0, 50);
        // Phases of 0.5 s in, 0.5 s hold and 0.5 s out; at 0.8 s the camera is in the hold, with
        // yaw 90, fov 50 + 10 = 60 and distance 10 + 2 = 12.
        gcm.MoveCamera(0, Vector3.zero, 0, 90, 0, 10, 2, 0.5f, 0.5f, 0.5f);
        Near(defaultPos, gcm.transform.position);
        EngineLoop.Frames(8, 0.1f);
        Assert.Equal(90f, gcm.hor, 2);
        Assert.Equal(60f, gcm.fov, 2);
        Near(new Vector3(0, 1, -1).normalized * 12, gcm.transform.position);
        // At 2 s all three phases are over, and pitch, fov and position are back to the defaults.
        EngineLoop.Frames(12, 0.1f);
        Assert.True(Quaternion.Euler(40, 0, 0) == gcm.transform.rotation);
        Assert.Equal(50f, gcm.fov, 2);
        Near(defaultPos, gcm.transform.position);

        // This form switches to CS.肩扛模式 at once and holds for 5 s, unless the hold is cut short.
        gcm.MoveCamera(1, new Vector3(0, 0, -1), 10, 0, 0, 30, 5, 0.5f, 5, 0.5f);
        Assert.Equal(CS.肩扛模式, gcm.State);
        EngineLoop.Frames(8, 0.1f);
        Assert.Equal(30f, gcm.fov, 2);
        gcm.StopGameCameraAction(); // skips the rest of the hold
        EngineLoop.Frames(8, 0.1f);
        Assert.Equal(50f, gcm.fov, 2);
        Assert.Equal(CS.上帝模式, gcm.State);

        gcm.Translate(new Vector3(7, 7, 7), 0);
        // ReSetToGameCamera snaps back to the default position and CS.上帝模式 without any frames.
        gcm.ReSetToGameCamera();
        Near(defaultPos, gcm.transform.position);
        Assert.Equal(CS.上帝模式, gcm.State);
    }

    [Fact]
    public void MapEditorCameraOrbitsWithMouseAndWheel()
    {
        EngineLoop.Reset();
        // camRotationY of -1 leaves MainCamRotation to the control's own yaw; any other value
        // overrides it.
        MapEditorCameraControl.camRotationY = -1;
        GameObject go = new GameObject("EditorCam", typeof(Camera), typeof(MapEditorCameraControl));
        MapEditorCameraControl ctl = go.GetComponent<MapEditorCameraControl>();
        EngineLoop.Frame();
        Near(Vector3.zero, go.transform.position); // no target: nothing moves
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(1, 0, 2);
        ctl._target = target.transform;
        ctl._heightOffset = 1.5f;
        EngineLoop.Frame();
        // Distance eases from 7 toward the desired 12: one frame gives Mathf.SmoothStep(7, 12,
        // 0.05), and the orbit sits at yaw 30 with the view aimed 1.5 above the target.
        float d = Mathf.SmoothStep(7, 12, 0.05f);
        Assert.Equal(d, ctl._distance, 4);
        Near(target.transform.position + Quaternion.Euler(0, 30, 0) * new Vector3(0, 0, -d), go.transform.position);
        Near((target.transform.position + new Vector3(0, 1.5f, 0) - go.transform.position).normalized, go.transform.forward);
        Assert.Equal(30f, MapEditorCameraControl.MainCamRotation.y, 2);
        MapEditorCameraControl.camRotationY = 45;
        Assert.Equal(45f, MapEditorCameraControl.MainCamRotation.y);
        MapEditorCameraControl.camRotationY = -1;

        Input.SetAxis("Mouse X", 2);
        Input.SetAxis("Mouse Y", 1);
        EngineLoop.Frame();
        Assert.Equal(30f, ctl._mouseX); // the right button is up
        Input.SetMouseButton(1, true);
        EngineLoop.Frame();
        // With the right button held, a Mouse X of 2 moves the yaw from 30 to 36, and a Mouse Y of
        // 1 gives -3.
        Assert.Equal(36f, ctl._mouseX);
        Assert.Equal(-3f, ctl._mouseY);
        Input.SetMouseButton(1, false);

        Input.SetAxis("Mouse ScrollWheel", 0.005f); // inside the dead zone
        EngineLoop.Frame();
        Assert.Equal(12f, ctl._desireDistance);
        Input.SetAxis("Mouse ScrollWheel", 0.5f);
        EngineLoop.Frame();
        Assert.Equal(6f, ctl._desireDistance); // clamped to near
        Input.SetAxis("Mouse ScrollWheel", 0);
        float before = ctl._distance;
        EngineLoop.Frames(10);
        // The distance follows the desired value over several frames instead of jumping, so after
        // ten frames it is below where it started but still above 6.
        Assert.True(ctl._distance < before && ctl._distance > 6);
        Input.SetAxis("Mouse ScrollWheel", -1);
        EngineLoop.Frame();
        Assert.Equal(12f, ctl._desireDistance); // clamped to far
    }
}
