/*
 * Checks which three fuel selector labels frmMain picks for an aircraft title written straight
 * into the form, with no message loop running.
 */
using SimConnect3;
using Xunit;

namespace panelAIR1000.Tests
{
    public class AircraftRulesTests
    {
        [Theory]
        [InlineData("Cessna Skyhawk G1000", "LEFT", "BOTH", "RIGHT")]
        [InlineData("Cessna 400 Corvalis 172", "OFF", "LEFT", "RIGHT")]
        [InlineData("Cessna Skyhawk Classic", "", "", "")]
        public void FuelSelectorLabelsFollowTheAircraftTitle(string title, string slot1, string slot2, string slot3)
        {
            var form = new frmMain();
            form.Set("_currentAircraftTitle", title);

            // A title that matches no rule, as in the Classic row, gets an empty string in all
            // three slots.
            Assert.Equal(new[] { slot1, slot2, slot3 }, new[] { form.Call("SeSelectorLabelText", 1), form.Call("SeSelectorLabelText", 2), form.Call("SeSelectorLabelText", 3) });
        }
    }
}
