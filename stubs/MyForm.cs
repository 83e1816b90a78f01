// Stand-in for DIYForm.MyForm, the skinned form base class of the outside library DIYForm: a
// plain Form with the two members EmergencyProclamationForm sets.
using System.Windows.Forms;

namespace DIYForm
{
    public class MyForm : Form
    {
        public bool DIYMaximizeBox
        {
            get
            {
                return MaximizeBox;
            }
            set
            {
                MaximizeBox = value;
            }
        }

        public bool DIYMinimizeBox
        {
            get
            {
                return MinimizeBox;
            }
            set
            {
                MinimizeBox = value;
            }
        }
    }
}
