using UnityEngine;
using System.Collections.Generic;

namespace JalriTo.UI
{
    /// <summary>
    /// Modal state shared by the whole process. Static values keep their contents across scene
    /// loads until they are reset.
    /// </summary>
    public class EnvVariables
    {
        public static int ModalLevel = 0;
        public static List<UIPanel> PanelStack = new List<UIPanel>();
    }
}
