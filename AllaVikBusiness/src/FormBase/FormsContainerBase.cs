/*
 * A form that hosts user controls under string keys and shows one of them at a time. Both public
 * methods re-post themselves to the UI thread with BeginInvoke when called from another thread, so
 * such callers return before the work is done.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AllaVik.Business.FormBase
{
    public class FormsContainerBase : Form
    {
        private Dictionary<string, UserControl> forms = new Dictionary<string, UserControl>();

        public void Pop(string key)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new PopDelegate(Pop), new object[] { key });
                return;
            }

            // An unknown key is ignored, and whichever control is currently visible stays that
            // way.
            if (forms.ContainsKey(key))
            {
                foreach (UserControl control in forms.Values)
                {
                    control.Visible = false;
                }

                forms[key].Visible = true;
            }
        }


        public void Add(string key, UserControl form)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AddDelegate(Add), new object[] { key, form });
                return;
            }

            if (form == null)
            {
                throw new System.NullReferenceException("You try to show form which is null");
            }

            // An existing key is overwritten by the new control.
            forms[key] = form;

            // Set main properties.
            form.Left = 0;
            form.Top = 0;

            form.Parent = this;

            // Pop hides every stored control and then shows this one.
            Pop(key);
            form.Show();
        }

        private delegate void PopDelegate(string key);
        private delegate void AddDelegate(string key, UserControl form);
    }
}
