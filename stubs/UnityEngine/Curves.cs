// Stand-in for Unity's AnimationCurve and Keyframe: cubic Hermite segments between keys, clamped outside them.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            // Only the first and last keys clamp the ends here; Unity instead applies the curve's
            // preWrapMode and postWrapMode, which this stub does not have.
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
                    + (3f * s2 - 2f * s3) * b.value + (s3 - s2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
