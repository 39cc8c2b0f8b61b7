/*
 * Wraps an effect prefab so that its particle sizes, playback speeds and line endpoints can be
 * changed at runtime. ParticleData stores each particle system's original start size, so scales
 * apply to that value and do not compound. On Awake, the component caches child particle systems
 * (inactive ones included), animators, the first LineRenderer and the first TrailRenderer.
 * OnDestroy and Dispose set go to null, after which every public setter returns at once.
 */
using UnityEngine;

public class ParticleData
{
    public ParticleSystem particle;
    public float startSize;
    public ParticleData() { }
    public void ResetScale()
    {
        SetScale(1);
    }
    public void SetScale(float scale)
    {
        if (this.particle == null) return;
        // Scaling uses the stored size: with startSize 0.5, SetScale(2) gives 1.0, and a second
        // SetScale(2) still gives 1.0. ResetScale restores 0.5.
        particle.startSize = this.startSize * scale;
    }
    public void SetSpd(float spd)
    {
        if (this.particle == null) return;
        // 1 is normal speed, 0.5 is half speed and 0 freezes the particles.
        this.particle.playbackSpeed = spd;
    }
}

public class EffectBaseDataComponent : MonoBehaviour {

    public GameObject go;
    Transform trans;
    ParticleData[] particles;
    Animator[] animators;
    Vector3 orign_scale = Vector3.one;
    LineRenderer line;
    Vector3[] linePos = new Vector3[2];
    TrailRenderer trailRenderer;
    bool hasTrigger = false;
    bool isEscape = false;

    /// <summary>
    /// Reuses an existing component, so calling this repeatedly never stacks duplicates.
    /// </summary>
    public static EffectBaseDataComponent Get(GameObject go) {
        EffectBaseDataComponent ed = go.GetComponent<EffectBaseDataComponent>();
        if (ed == null) ed = go.AddComponent<EffectBaseDataComponent>();
        return ed;
    }
	 
    void Awake() {
        go = this.gameObject;
        trans = this.transform;
        
        InitData();
    }

    void InitData()
    {
        orign_scale = this.transform.localScale;
        animators = this.GetComponentsInChildren<Animator>(true);
        line = this.GetComponentInChildren<LineRenderer>(true);
        trailRenderer = this.GetComponentInChildren<TrailRenderer>(true);
        // With true, the list includes the object itself and inactive children, so hidden
        // sub-effects are scaled too.
        var list = go.GetComponentsInChildren<ParticleSystem>(true);
        particles = new ParticleData[list.Length];
        ParticleData pd = null;
        for (int i = 0, len = list.Length; i < len; i++)
        {
            pd = new ParticleData();
            pd.particle = list[i];
            pd.startSize = pd.particle.startSize;
            particles[i] = pd;
        }
    }
    void OnEnable()
    {
        hasTrigger = false;
        if (null != trailRenderer)
        {
            // Clearing drops trail points left from the previous use, so a pooled effect that is
            // re-enabled draws no old trail.
            trailRenderer.Clear();
        }
    }

    public void Reset()
    {
        if (go == null) return;
        for (int i = 0, len = particles.Length; i < len; i++)
        {
            particles[i].ResetScale();
        }
    }

    public void SetScale(float scale)
    {
        if (go == null) return;
        for (int i = 0, len = particles.Length; i < len; i++)
        {
            particles[i].SetScale(scale);
        }
    }
	
	void OnDestroy(){
        go = null;
        trans = null;
        particles = null;
        animators = null;
	}

    /// <summary>
    /// Destroy is deferred to the end of the frame, so OnDestroy is called directly to clear the
    /// references now. Unity calls it again on actual destruction.
    /// </summary>
    public void Dispose()
    {
        if (go != null)
            GameObject.Destroy(go);
        OnDestroy();
    }

    public void SetSpd(float spd)
    {
        if (go == null) return;
        for (int i = 0, len = particles.Length; i < len; i++)
        {
            particles[i].SetSpd(spd);
        }
        if (animators != null)
        {
            for (int i = 0, len = animators.Length; i < len; i++)
            {
                // Animators get the same value as the particles so the two stay in step.
                animators[i].speed = spd;
            }
        }
    }

    /// <summary>
    /// Assumes InitData found a LineRenderer. The two points run from start to end, with widths
    /// blended from startW to endW.
    /// </summary>
    public void SetLine(Vector3 start, Vector3 end, float startW, float endW)
    {
        if (go == null) return;
        linePos[0] = start;
        linePos[1] = end;
        line.SetPositions(linePos);
        line.SetWidth(startW, endW);
    }
}
