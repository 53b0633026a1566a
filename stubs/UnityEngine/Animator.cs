// Stand-in for Unity's Animator (Mecanim): keeps parameters by hash, layer weights and the current state that a test sets; moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public float speed = 1f;
        public bool applyRootMotion;
        // Layers of the controller; the stand-in's controller has as many as a test says.
        public int layerCount { get; set; } = 1;
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // Unity hashes names with CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        T Get<T>(int id) { object v; return parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        // A trigger stays set until a transition would consume it; the stand-in has no transitions.
        public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
        public void SetTrigger(int id) { parameters[id] = true; }

        public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            AnimatorStateInfo s;
            return states.TryGetValue(layer, out s) ? s : default(AnimatorStateInfo);
        }
        // The stand-in's own: what the state machine would be in on that layer.
        public void SetCurrentAnimatorStateInfo(int layer, AnimatorStateInfo info) { states[layer] = info; }

        // IK and target matching bend bones, which the stand-in does not have.
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime = 1f) { }
    }

    public struct AnimatorStateInfo
    {
        // Full path of the state, e.g. "Base Layer.Run".
        string fullName;
        public float normalizedTime { get; set; }
        public string tag { get; set; }

        public AnimatorStateInfo(string fullName, float normalizedTime = 0f, string tag = null)
        {
            this.fullName = fullName;
            this.normalizedTime = normalizedTime;
            this.tag = tag;
        }

        // Matches the full path or the state's short name.
        public bool IsName(string name)
        {
            return fullName != null && (fullName == name || fullName.EndsWith("." + name));
        }
        public bool IsTag(string tag) { return this.tag == tag; }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }

    public struct MatchTargetWeightMask
    {
        public Vector3 positionXYZWeight { get; set; }
        public float rotationWeight { get; set; }
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }
    }
}
