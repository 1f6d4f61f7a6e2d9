using UnityEngine;

namespace CydeMex.Utilities
{
    // shows a field greyed out in the inspector; only the editor reads it
    public class ReadOnlyAttribute : PropertyAttribute { }
}
