/*
 * Checks that a curve element read from XML keeps its radius and length while the thread culture
 * writes decimals with a comma, so reading "150.5" must not follow the current culture.
 */
using System.Globalization;
using System.Xml;
using ObveDex.Mobile.Calculation;
using Xunit;

namespace ObveDex.Tests.Calculation
{
    public class RoadImportTests
    {
        [Fact]
        public void CurveElement_ReadOnADeviceWithADecimalComma_KeepsItsRadius()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var document = new XmlDocument();
                document.LoadXml("<Curve Direction=\"cw\" Radius=\"150.5\" Length=\"20.25\"/>");

                CurveLine curve = new CurveLine(document.DocumentElement);

                Assert.Equal(150.5, (double)curve.Radius, 6);
                Assert.Equal(20.25, (double)curve.Length, 6);
            }
            finally
            {
                // Runs in finally so the culture goes back even when an assertion fails, and later
                // tests on the same thread do not run under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
