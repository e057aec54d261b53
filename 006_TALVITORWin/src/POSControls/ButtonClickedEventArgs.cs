/*
 * Carries the CLImageButton that raised a click, so ButtonClicked handlers can tell which button
 * was pressed.
 */
namespace TALVITOR.Win.POSControls
{
    using System;

    public class ButtonClickedEventArgs : EventArgs
    {
        private CLImageButton button;

        public ButtonClickedEventArgs(CLImageButton button)
        {
            this.button = button;
        }

        public CLImageButton ImageButton
        {
            get
            {
                return this.button;
            }
        }
    }
}
