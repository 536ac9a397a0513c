// Stand-in for PixelCrushers.DialogueSystem.PersistentPositionData: while enabled, records its
// object's position and rotation with the scene name in Lua, and puts them back on Apply in that scene.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PixelCrushers.DialogueSystem
{
    public class PersistentPositionData : MonoBehaviour
    {
        private string VariableName => "Position_" + DialogueLua.StringToTableIndex(name);

        public void OnRecordPersistentData()
        {
            if (!enabled)
            {
                return;
            }
            Vector3 p = transform.position;
            Quaternion r = transform.rotation;
            string value = string.Join(";", SceneManager.GetActiveScene().name,
                F(p.x), F(p.y), F(p.z), F(r.x), F(r.y), F(r.z), F(r.w));
            DialogueLua.SetVariable(VariableName, value);
        }

        public void OnApplyPersistentData()
        {
            if (!enabled)
            {
                return;
            }
            Lua.Result saved = DialogueLua.GetVariable(VariableName);
            string[] parts = saved.AsString.Split(';');
            if (!saved.HasReturnValue || parts.Length != 8 || parts[0] != SceneManager.GetActiveScene().name)
            {
                return;
            }
            transform.position = new Vector3(P(parts[1]), P(parts[2]), P(parts[3]));
            transform.rotation = new Quaternion(P(parts[4]), P(parts[5]), P(parts[6]), P(parts[7]));
        }

        private static string F(float f) => f.ToString("R", CultureInfo.InvariantCulture);

        private static float P(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    }
}
