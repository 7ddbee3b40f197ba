/*
 * Editor subclass with no added members, so it behaves exactly like a plain Editor.
 */
using Xamarin.Forms;

namespace Syvidor.Controls
{
    public class CustomEditor : Editor
    {
        public CustomEditor()
        {
        }
    }
}
