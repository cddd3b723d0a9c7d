using System.Windows.Forms;

namespace RingtoneMaker
{
    public class RingtoneMakerControl : UserControl
    {
        private readonly int maximumSeconds;

        public RingtoneMakerControl(int maximumSeconds)
        {
            this.maximumSeconds = maximumSeconds;
        }

        public string SourceFileName { get; set; }
    }
}
