using System.Windows.Forms;
using Xunit;

namespace LorraVia.Tests
{
    public class BridgeFormTests
    {
        /// <summary>
        /// The dialog opens with its title, instruction and picture box, and OK closes it.
        /// </summary>
        [Fact]
        public void OpensWithItsPartsAndOkClosesIt()
        {
            BridgeForm form = new BridgeForm();
            form.Show();

            Assert.Equal("Bridge Wiring", form.Text);
            Assert.Equal("Connect channels as shown after enabling Bridged Channel mode.", form.Controls["textBox1"].Text);
            Assert.Same(form.picture, form.Controls["picture"]);
            Assert.True(form.Visible);

            ((Button)form.Controls["IDOK"]).PerformClick();

            Assert.True(form.IsDisposed);
        }
    }
}
