using System;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    /// <summary>
    /// Wizard body: holds the control of the current scene.
    /// </summary>
    public class BodyContainerControl : Panel
    {
        /// <summary>
        /// Under Mono the AutoSize form does not stretch the docked frame (ContainerControl), which
        /// keeps its designed height: the body row would cut off the lower part of a scene and leave
        /// the form's lower part blank. The frame takes the form's client height, or more where the
        /// scene needs it (the form grows with it).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Control frame = Parent.Parent;
            frame.Height = Math.Max(frame.Parent.ClientSize.Height, frame.Height + e.Control.Height - Height);
        }
    }
}
