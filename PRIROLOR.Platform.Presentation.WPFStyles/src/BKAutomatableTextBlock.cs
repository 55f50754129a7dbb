/*
 * A text block whose automation peer always reports itself as a control element, so UI automation
 * lists it as a control.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    public class BKAutomatableTextBlock : BKTextBlock
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BKAutomatableTextBlockAutomationPeer(this);
        }

        private class BKAutomatableTextBlockAutomationPeer : TextBlockAutomationPeer
        {
            public BKAutomatableTextBlockAutomationPeer(TextBlock owner)
                : base(owner)
            {

            }
            /// <summary>
            /// Returns true in every case, whatever the base peer would report.
            /// </summary>
            protected override bool IsControlElementCore()
            {
                return true;
            }
        }
    }
}
