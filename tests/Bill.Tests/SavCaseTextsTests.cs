/*
 * Builds a case row from a response and checks three of its texts: the case number and the store,
 * each after a fixed label, and the warranty text, which IsGarantie picks.
 */
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.ViewModels.SAV;
using Xunit;

namespace Bill.Tests
{
    // After-sales cases: the case row's texts come from TextResources, two of them formatted.
    public class SavCaseTextsTests
    {
        [Theory]
        [InlineData(true, "Sous garantie")]
        [InlineData(false, "Hors garantie")]
        public void CaseRow_ShowsFormattedNumberStoreAndWarranty(bool isGarantie, string expectedGarantie)
        {
            var response = new DossierItemResponse { CaseNumber = "SAV-0042", Magasin = "Tormelia Lyon", IsGarantie = isGarantie };

            // The row's other two arguments, false and null, are not needed for these texts.
            var row = new DossierItemViewModel(response, false, null);

            Assert.Equal("Dossier n° SAV-0042", row.CaseNumberFormatted);
            Assert.Equal("Magasin : Tormelia Lyon", row.MagasinFormatted);
            Assert.Equal(expectedGarantie, row.TextGarantie);
        }
    }
}
