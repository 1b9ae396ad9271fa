namespace Bill.Business.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TextResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bill.Business.Resources.TextResources", typeof(TextResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Compte_EnregistrementCarte_TitreVue {
            get {
                return ResourceManager.GetString("Compte_EnregistrementCarte_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_EnregistrementCarte_SousTitreVue {
            get {
                return ResourceManager.GetString("Compte_EnregistrementCarte_SousTitreVue", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_TitreVue {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_SousTitreVue {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_SousTitreVue", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_ValidationLogin {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_ValidationLogin", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_SeparationTexte {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_SeparationTexte", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_Login {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_Login", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_CodeSecret {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_CodeSecret", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_OublieMdp {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_OublieMdp", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_TitreVue {
            get {
                return ResourceManager.GetString("Compte_MonCompte_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_TicketErreurPartageTitre {
            get {
                return ResourceManager.GetString("Compte_MonCompte_TicketErreurPartageTitre", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_TicketErreurPartage {
            get {
                return ResourceManager.GetString("Compte_MonCompte_TicketErreurPartage", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_ErreurTitre {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_ErreurTitre", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_ErreurDescription {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_ErreurDescription", resourceCulture);
            }
        }
        
        public static string Compte_LoginCarte_PCEEmailRequis {
            get {
                return ResourceManager.GetString("Compte_LoginCarte_PCEEmailRequis", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_InformationPerso {
            get {
                return ResourceManager.GetString("Compte_MonCompte_InformationPerso", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Cagnotte {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Cagnotte", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Deconnexion {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Deconnexion", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Tickets {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Tickets", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_CartesCadeaux {
            get {
                return ResourceManager.GetString("Compte_MonCompte_CartesCadeaux", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Informations {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Informations", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_MesRendezVous {
            get {
                return ResourceManager.GetString("Compte_MonCompte_MesRendezVous", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_MesSAV {
            get {
                return ResourceManager.GetString("Compte_MonCompte_MesSAV", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_AlloTormelia {
            get {
                return ResourceManager.GetString("Compte_MonCompte_AlloTormelia", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_InformationsLegales {
            get {
                return ResourceManager.GetString("Compte_MonCompte_InformationsLegales", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_SuppressionCompte {
            get {
                return ResourceManager.GetString("Compte_MonCompte_SuppressionCompte", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_NavigationTutorial {
            get {
                return ResourceManager.GetString("Compte_MonCompte_NavigationTutorial", resourceCulture);
            }
        }
        
        public static string Compte_InformationsLegales_TitreVue {
            get {
                return ResourceManager.GetString("Compte_InformationsLegales_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_InformationsLegales_Charte {
            get {
                return ResourceManager.GetString("Compte_InformationsLegales_Charte", resourceCulture);
            }
        }
        
        public static string Compte_InformationsLegales_CGU {
            get {
                return ResourceManager.GetString("Compte_InformationsLegales_CGU", resourceCulture);
            }
        }
        
        public static string Compte_Cagnotte_TitreVue {
            get {
                return ResourceManager.GetString("Compte_Cagnotte_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_Cagnotte_GenerositeSection {
            get {
                return ResourceManager.GetString("Compte_Cagnotte_GenerositeSection", resourceCulture);
            }
        }
        
        public static string Compte_Cagnotte_DecagnottageHistorique {
            get {
                return ResourceManager.GetString("Compte_Cagnotte_DecagnottageHistorique", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_TitreAnnuler {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_TitreAnnuler", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_TextAnnuler {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_TextAnnuler", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Titre {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Titre", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Civilite {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Civilite", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Prenom {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Prenom", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Nom {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Nom", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Pays {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Pays", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_DateNaissance {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_DateNaissance", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Adresse {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Adresse", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_AdresseComplement {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_AdresseComplement", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_AdresseCodePostal {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_AdresseCodePostal", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_AdresseVille {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_AdresseVille", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_AdressePays {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_AdressePays", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_Email {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_Email", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_TelMobile {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_TelMobile", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_TelFixe {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_TelFixe", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_BoutonModifier {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_BoutonModifier", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_BoutonValider {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_BoutonValider", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_ErreurAge {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_ErreurAge", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_ErreurMail {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_ErreurMail", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_PlaceholderMail {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_PlaceholderMail", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_ErreurMobile {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_ErreurMobile", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_Total {
            get {
                return ResourceManager.GetString("Compte_Generosite_Total", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_BRI {
            get {
                return ResourceManager.GetString("Compte_Generosite_BRI", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_TEL {
            get {
                return ResourceManager.GetString("Compte_Generosite_TEL", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_BonAchat {
            get {
                return ResourceManager.GetString("Compte_Generosite_BonAchat", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_Date {
            get {
                return ResourceManager.GetString("Compte_Generosite_Date", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_Tuto {
            get {
                return ResourceManager.GetString("Compte_Generosite_Tuto", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_TitreTuto {
            get {
                return ResourceManager.GetString("Compte_Generosite_TitreTuto", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_SousTitreTuto {
            get {
                return ResourceManager.GetString("Compte_Generosite_SousTitreTuto", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_Titre {
            get {
                return ResourceManager.GetString("Compte_Generosite_Titre", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfosPersonnelles_ChampObligatoire {
            get {
                return ResourceManager.GetString("Compte_ModificationInfosPersonnelles_ChampObligatoire", resourceCulture);
            }
        }
        
        public static string Compte_WalletApple_Titre {
            get {
                return ResourceManager.GetString("Compte_WalletApple_Titre", resourceCulture);
            }
        }
        
        public static string Compte_WalletApple_Description {
            get {
                return ResourceManager.GetString("Compte_WalletApple_Description", resourceCulture);
            }
        }
        
        public static string Compte_RefreshCarte_Titre {
            get {
                return ResourceManager.GetString("Compte_RefreshCarte_Titre", resourceCulture);
            }
        }
        
        public static string Compte_RefreshCarte_SousTitre {
            get {
                return ResourceManager.GetString("Compte_RefreshCarte_SousTitre", resourceCulture);
            }
        }
        
        public static string Compte_RefreshCarte_Description {
            get {
                return ResourceManager.GetString("Compte_RefreshCarte_Description", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_BonReduction {
            get {
                return ResourceManager.GetString("Compte_Generosite_BonReduction", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Reglage {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Reglage", resourceCulture);
            }
        }
        
        public static string Compte_ModificationInfoPerso_NonConnu {
            get {
                return ResourceManager.GetString("Compte_ModificationInfoPerso_NonConnu", resourceCulture);
            }
        }
        
        public static string Compte_NoFId_Incitation {
            get {
                return ResourceManager.GetString("Compte_NoFId_Incitation", resourceCulture);
            }
        }
        
        public static string Compte_NoFid_Maintenant {
            get {
                return ResourceManager.GetString("Compte_NoFid_Maintenant", resourceCulture);
            }
        }
        
        public static string Compte_InfoPerso_Blocage {
            get {
                return ResourceManager.GetString("Compte_InfoPerso_Blocage", resourceCulture);
            }
        }
        
        public static string Compte_PrimeTelechargement_Titre {
            get {
                return ResourceManager.GetString("Compte_PrimeTelechargement_Titre", resourceCulture);
            }
        }
        
        public static string Compte_PrimeTelechargement_Description {
            get {
                return ResourceManager.GetString("Compte_PrimeTelechargement_Description", resourceCulture);
            }
        }
        
        public static string Compte_PrimeTelechargement_Footer {
            get {
                return ResourceManager.GetString("Compte_PrimeTelechargement_Footer", resourceCulture);
            }
        }
        
        public static string Culturel_Culturel_TitreVue {
            get {
                return ResourceManager.GetString("Culturel_Culturel_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_Accueil_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_Accueil_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_Titre {
            get {
                return ResourceManager.GetString("Jeux_Reglement_Titre", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_CaseACocher {
            get {
                return ResourceManager.GetString("Jeux_Reglement_CaseACocher", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_Valider {
            get {
                return ResourceManager.GetString("Jeux_Reglement_Valider", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_TitreProduitIdentique {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_TitreProduitIdentique", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_DescriptionProduitIdentique {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_DescriptionProduitIdentique", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_TitrePresenterCarte {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_TitrePresenterCarte", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_DescriptionPresenterCarte {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_DescriptionPresenterCarte", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_TitreGrattez {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_TitreGrattez", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_DescriptionGrattez {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_DescriptionGrattez", resourceCulture);
            }
        }
        
        public static string Jeux_TutoGrattage_Validation {
            get {
                return ResourceManager.GetString("Jeux_TutoGrattage_Validation", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_TitreZeroCarte {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_TitreZeroCarte", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_DescriptionZeroCarte {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_DescriptionZeroCarte", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_Gagnant {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_Gagnant", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_AJouer {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_AJouer", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_PasConnexion {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_PasConnexion", resourceCulture);
            }
        }
        
        public static string Jeux_ListeGrattage_TitrePasConnexion {
            get {
                return ResourceManager.GetString("Jeux_ListeGrattage_TitrePasConnexion", resourceCulture);
            }
        }
        
        public static string Jeux_GrattageControle_Titre {
            get {
                return ResourceManager.GetString("Jeux_GrattageControle_Titre", resourceCulture);
            }
        }
        
        public static string Jeux_GrattageControle_SousTitre {
            get {
                return ResourceManager.GetString("Jeux_GrattageControle_SousTitre", resourceCulture);
            }
        }
        
        public static string Jeux_GrattageControle_DateFin {
            get {
                return ResourceManager.GetString("Jeux_GrattageControle_DateFin", resourceCulture);
            }
        }
        
        public static string Jeux_GrilleResultatWeko_Numero {
            get {
                return ResourceManager.GetString("Jeux_GrilleResultatWeko_Numero", resourceCulture);
            }
        }
        
        public static string Jeux_GrilleResultatWeko_Gagnants {
            get {
                return ResourceManager.GetString("Jeux_GrilleResultatWeko_Gagnants", resourceCulture);
            }
        }
        
        public static string Jeux_GrilleResultatWeko_Gains {
            get {
                return ResourceManager.GetString("Jeux_GrilleResultatWeko_Gains", resourceCulture);
            }
        }
        
        public static string Jeux_GrilleResultatWeko_NombreGagnant {
            get {
                return ResourceManager.GetString("Jeux_GrilleResultatWeko_NombreGagnant", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_Selection {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_Selection", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_FuturTirage {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_FuturTirage", resourceCulture);
            }
        }
        
        public static string Jeux_OptionWeko_Reglement {
            get {
                return ResourceManager.GetString("Jeux_OptionWeko_Reglement", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_JeuIndisponible {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_JeuIndisponible", resourceCulture);
            }
        }
        
        public static string Jeux_ReglementModal_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_ReglementModal_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_Valider {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_Valider", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_DateTirage {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_DateTirage", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ValidationPasInternet {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ValidationPasInternet", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ConfirmationTitre {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ConfirmationTitre", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ConfirmationDescription {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ConfirmationDescription", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_NombreOK {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_NombreOK", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ManqueSingulier {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ManqueSingulier", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ManquePluriel {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ManquePluriel", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_MesGains {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_MesGains", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_PasJouer {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_PasJouer", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_GrilleActuel {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_GrilleActuel", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_PasGagner {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_PasGagner", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_Gagner {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_Gagner", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_Gagnants {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_Gagnants", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_RetirerMesGains {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_RetirerMesGains", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_MesGainsPopupTitre {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_MesGainsPopupTitre", resourceCulture);
            }
        }
        
        public static string Jeux_ResultatWeko_MesGainsPopupDescription {
            get {
                return ResourceManager.GetString("Jeux_ResultatWeko_MesGainsPopupDescription", resourceCulture);
            }
        }
        
        public static string Jeux_ListeResultatWeko_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_ListeResultatWeko_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_ListeResultatWeko_Jackpot {
            get {
                return ResourceManager.GetString("Jeux_ListeResultatWeko_Jackpot", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_ErreurTitre {
            get {
                return ResourceManager.GetString("Jeux_Reglement_ErreurTitre", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_ErreurDescription {
            get {
                return ResourceManager.GetString("Jeux_Reglement_ErreurDescription", resourceCulture);
            }
        }
        
        public static string Jeux_WekoGeneral_Date {
            get {
                return ResourceManager.GetString("Jeux_WekoGeneral_Date", resourceCulture);
            }
        }
        
        public static string Jeux_ListeResultatWeko_PasDeResultat {
            get {
                return ResourceManager.GetString("Jeux_ListeResultatWeko_PasDeResultat", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_TitreVue {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_TitreVue", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_TitreChoixListe {
            get {
                return ResourceManager.GetString("Jeux_Reglement_TitreChoixListe", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_TitreFichier {
            get {
                return ResourceManager.GetString("Jeux_Reglement_TitreFichier", resourceCulture);
            }
        }
        
        public static string Jeux_Grattage_TitreExpand {
            get {
                return ResourceManager.GetString("Jeux_Grattage_TitreExpand", resourceCulture);
            }
        }
        
        public static string Jeux_Grattage_SousTitre {
            get {
                return ResourceManager.GetString("Jeux_Grattage_SousTitre", resourceCulture);
            }
        }
        
        public static string Jeux_Grattage_QuantiteNonJouer {
            get {
                return ResourceManager.GetString("Jeux_Grattage_QuantiteNonJouer", resourceCulture);
            }
        }
        
        public static string Jeux_Grattage_SousTitreReduit {
            get {
                return ResourceManager.GetString("Jeux_Grattage_SousTitreReduit", resourceCulture);
            }
        }
        
        public static string Jeux_Reglement_PopinTitle {
            get {
                return ResourceManager.GetString("Jeux_Reglement_PopinTitle", resourceCulture);
            }
        }
        
        public static string Jeux_Grattage_QuantiteNonJouerSingulier {
            get {
                return ResourceManager.GetString("Jeux_Grattage_QuantiteNonJouerSingulier", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_AGagner {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_AGagner", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_Jouer {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_Jouer", resourceCulture);
            }
        }
        
        public static string Jeux_AccueilWeko_Resultats {
            get {
                return ResourceManager.GetString("Jeux_AccueilWeko_Resultats", resourceCulture);
            }
        }
        
        public static string Jeux_WekoDetail_Date {
            get {
                return ResourceManager.GetString("Jeux_WekoDetail_Date", resourceCulture);
            }
        }
        
        public static string Commun_PasDeConnexion_Description {
            get {
                return ResourceManager.GetString("Commun_PasDeConnexion_Description", resourceCulture);
            }
        }
        
        public static string Commun_ErreurInattendue_Titre {
            get {
                return ResourceManager.GetString("Commun_ErreurInattendue_Titre", resourceCulture);
            }
        }
        
        public static string Commun_ErreurInattendue_Description {
            get {
                return ResourceManager.GetString("Commun_ErreurInattendue_Description", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Annuler {
            get {
                return ResourceManager.GetString("Commun_PopUp_Annuler", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Confirmer {
            get {
                return ResourceManager.GetString("Commun_PopUp_Confirmer", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Desole {
            get {
                return ResourceManager.GetString("Commun_PopUp_Desole", resourceCulture);
            }
        }
        
        public static string Commun_Bandeau_PasInternet {
            get {
                return ResourceManager.GetString("Commun_Bandeau_PasInternet", resourceCulture);
            }
        }
        
        public static string Commun_Bandeau_ErreurServeur {
            get {
                return ResourceManager.GetString("Commun_Bandeau_ErreurServeur", resourceCulture);
            }
        }
        
        public static string Commun_Bandeau_PasDeNavigateur {
            get {
                return ResourceManager.GetString("Commun_Bandeau_PasDeNavigateur", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_OK {
            get {
                return ResourceManager.GetString("Commun_PopUp_OK", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Oups {
            get {
                return ResourceManager.GetString("Commun_PopUp_Oups", resourceCulture);
            }
        }
        
        public static string Commun_ErreurServer_Titre {
            get {
                return ResourceManager.GetString("Commun_ErreurServer_Titre", resourceCulture);
            }
        }
        
        public static string Commun_ErreurServer_Description {
            get {
                return ResourceManager.GetString("Commun_ErreurServer_Description", resourceCulture);
            }
        }
        
        public static string Commun_ErreurServerIndisponible_Message {
            get {
                return ResourceManager.GetString("Commun_ErreurServerIndisponible_Message", resourceCulture);
            }
        }
        
        public static string Commun_Choix_TitreGenerique {
            get {
                return ResourceManager.GetString("Commun_Choix_TitreGenerique", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Oui {
            get {
                return ResourceManager.GetString("Commun_PopUp_Oui", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_Non {
            get {
                return ResourceManager.GetString("Commun_PopUp_Non", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_ConfirmationSiteExterne {
            get {
                return ResourceManager.GetString("Commun_PopUp_ConfirmationSiteExterne", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_ConfirmationSiteExterneOK {
            get {
                return ResourceManager.GetString("Commun_PopUp_ConfirmationSiteExterneOK", resourceCulture);
            }
        }
        
        public static string Commun_PopUp_ConfirmationSiteExterneNOK {
            get {
                return ResourceManager.GetString("Commun_PopUp_ConfirmationSiteExterneNOK", resourceCulture);
            }
        }
        
        public static string Commun_EmptyMode_Desole {
            get {
                return ResourceManager.GetString("Commun_EmptyMode_Desole", resourceCulture);
            }
        }
        
        public static string Commun_EmptyMode_PasConnexion {
            get {
                return ResourceManager.GetString("Commun_EmptyMode_PasConnexion", resourceCulture);
            }
        }
        
        public static string Scan_ScanCode_CodeBarreDescription {
            get {
                return ResourceManager.GetString("Scan_ScanCode_CodeBarreDescription", resourceCulture);
            }
        }
        
        public static string Scan_ScanControle_ConseilProduit {
            get {
                return ResourceManager.GetString("Scan_ScanControle_ConseilProduit", resourceCulture);
            }
        }
        
        public static string Scan_SuperScan_TitreVue {
            get {
                return ResourceManager.GetString("Scan_SuperScan_TitreVue", resourceCulture);
            }
        }
        
        public static string Scan_ScanControle_ConseilCarte {
            get {
                return ResourceManager.GetString("Scan_ScanControle_ConseilCarte", resourceCulture);
            }
        }
        
        public static string Scan_ScanControle_ErreurProduit {
            get {
                return ResourceManager.GetString("Scan_ScanControle_ErreurProduit", resourceCulture);
            }
        }
        
        public static string Scan_ScanControle_Saisie {
            get {
                return ResourceManager.GetString("Scan_ScanControle_Saisie", resourceCulture);
            }
        }
        
        public static string Scan_ScanControle_PasConnexion {
            get {
                return ResourceManager.GetString("Scan_ScanControle_PasConnexion", resourceCulture);
            }
        }
        
        public static string InfoProduit_Prospectus_VueDans {
            get {
                return ResourceManager.GetString("InfoProduit_Prospectus_VueDans", resourceCulture);
            }
        }
        
        public static string InfoProduit_MentionsLegales_Titre {
            get {
                return ResourceManager.GetString("InfoProduit_MentionsLegales_Titre", resourceCulture);
            }
        }
        
        public static string InfoProduit_VueVideo_Titre {
            get {
                return ResourceManager.GetString("InfoProduit_VueVideo_Titre", resourceCulture);
            }
        }
        
        public static string InfoProduit_General_TitreVue {
            get {
                return ResourceManager.GetString("InfoProduit_General_TitreVue", resourceCulture);
            }
        }
        
        public static string InfoProduit_VueVideo_Voir {
            get {
                return ResourceManager.GetString("InfoProduit_VueVideo_Voir", resourceCulture);
            }
        }
        
        public static string InfoProduit_General_AjouterMemo {
            get {
                return ResourceManager.GetString("InfoProduit_General_AjouterMemo", resourceCulture);
            }
        }
        
        public static string InfoProduit_General_MemoOK {
            get {
                return ResourceManager.GetString("InfoProduit_General_MemoOK", resourceCulture);
            }
        }
        
        public static string InfoProduit_General_VoirListeMemo {
            get {
                return ResourceManager.GetString("InfoProduit_General_VoirListeMemo", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Marche {
            get {
                return ResourceManager.GetString("Home_Tuile_Marche", resourceCulture);
            }
        }
        
        public static string Home_Header_Title {
            get {
                return ResourceManager.GetString("Home_Header_Title", resourceCulture);
            }
        }
        
        public static string Home_Header_Bonjour {
            get {
                return ResourceManager.GetString("Home_Header_Bonjour", resourceCulture);
            }
        }
        
        public static string Home_Fid_Cagnotte {
            get {
                return ResourceManager.GetString("Home_Fid_Cagnotte", resourceCulture);
            }
        }
        
        public static string Home_UserFid_Accessibility {
            get {
                return ResourceManager.GetString("Home_UserFid_Accessibility", resourceCulture);
            }
        }
        
        public static string Home_UserNoFid_Accessibility {
            get {
                return ResourceManager.GetString("Home_UserNoFid_Accessibility", resourceCulture);
            }
        }
        
        public static string Avantage_Tuile_MaSelection {
            get {
                return ResourceManager.GetString("Avantage_Tuile_MaSelection", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Prospectus {
            get {
                return ResourceManager.GetString("Home_Tuile_Prospectus", resourceCulture);
            }
        }
        
        public static string Home_Tuile_SansCarteTitre {
            get {
                return ResourceManager.GetString("Home_Tuile_SansCarteTitre", resourceCulture);
            }
        }
        
        public static string Home_Tuile_News {
            get {
                return ResourceManager.GetString("Home_Tuile_News", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Carburant_Date {
            get {
                return ResourceManager.GetString("Home_Tuile_Carburant_Date", resourceCulture);
            }
        }
        
        public static string Home_News_Accessibility {
            get {
                return ResourceManager.GetString("Home_News_Accessibility", resourceCulture);
            }
        }
        
        public static string Home_Horaire_OuvertJusqua {
            get {
                return ResourceManager.GetString("Home_Horaire_OuvertJusqua", resourceCulture);
            }
        }
        
        public static string Home_Horaire_Ouvert {
            get {
                return ResourceManager.GetString("Home_Horaire_Ouvert", resourceCulture);
            }
        }
        
        public static string Home_Horaire_Fermeture {
            get {
                return ResourceManager.GetString("Home_Horaire_Fermeture", resourceCulture);
            }
        }
        
        public static string Home_File_Title {
            get {
                return ResourceManager.GetString("Home_File_Title", resourceCulture);
            }
        }
        
        public static string InfoLegales_CGU_Titre {
            get {
                return ResourceManager.GetString("InfoLegales_CGU_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_CGU_Titre {
            get {
                return ResourceManager.GetString("CreationFid_CGU_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_CDP_Titre {
            get {
                return ResourceManager.GetString("CreationFid_CDP_Titre", resourceCulture);
            }
        }
        
        public static string Home_Tuile_SansCarteAjouter {
            get {
                return ResourceManager.GetString("Home_Tuile_SansCarteAjouter", resourceCulture);
            }
        }
        
        public static string Home_Tuile_AccessMarche {
            get {
                return ResourceManager.GetString("Home_Tuile_AccessMarche", resourceCulture);
            }
        }
        
        public static string Home_Tuile_AccessProspectus {
            get {
                return ResourceManager.GetString("Home_Tuile_AccessProspectus", resourceCulture);
            }
        }
        
        public static string Home_Tuile_ProspectusAccessibility {
            get {
                return ResourceManager.GetString("Home_Tuile_ProspectusAccessibility", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Header {
            get {
                return ResourceManager.GetString("Home_Tuile_Header", resourceCulture);
            }
        }
        
        public static string Home_Search_Title {
            get {
                return ResourceManager.GetString("Home_Search_Title", resourceCulture);
            }
        }
        
        public static string Home_Search_ProductPrice {
            get {
                return ResourceManager.GetString("Home_Search_ProductPrice", resourceCulture);
            }
        }
        
        public static string Home_Access_MaListe {
            get {
                return ResourceManager.GetString("Home_Access_MaListe", resourceCulture);
            }
        }
        
        public static string Home_Access_Recettes {
            get {
                return ResourceManager.GetString("Home_Access_Recettes", resourceCulture);
            }
        }
        
        public static string Lien_General_TitreVue {
            get {
                return ResourceManager.GetString("Lien_General_TitreVue", resourceCulture);
            }
        }
        
        public static string Magasin_Liste_TitreVue {
            get {
                return ResourceManager.GetString("Magasin_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string Magasin_PopUp_PasInternet {
            get {
                return ResourceManager.GetString("Magasin_PopUp_PasInternet", resourceCulture);
            }
        }
        
        public static string Magasin_Changer_TitreVue {
            get {
                return ResourceManager.GetString("Magasin_Changer_TitreVue", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Appeler {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Appeler", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Itineraire {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Itineraire", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Plan {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Plan", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_CarburantTitre {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_CarburantTitre", resourceCulture);
            }
        }
        
        public static string Magasin_Concept_CarburantTitre {
            get {
                return ResourceManager.GetString("Magasin_Concept_CarburantTitre", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Changer {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Changer", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Carburant_Infos {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Carburant_Infos", resourceCulture);
            }
        }
        
        public static string Magasin_Concept_PriseRendezVousPossible {
            get {
                return ResourceManager.GetString("Magasin_Concept_PriseRendezVousPossible", resourceCulture);
            }
        }
        
        public static string Magasin_Concept_PriseRendezVous {
            get {
                return ResourceManager.GetString("Magasin_Concept_PriseRendezVous", resourceCulture);
            }
        }
        
        public static string Magasin_Recherche_Autours {
            get {
                return ResourceManager.GetString("Magasin_Recherche_Autours", resourceCulture);
            }
        }
        
        public static string Magasin_Changer_CarteTitre {
            get {
                return ResourceManager.GetString("Magasin_Changer_CarteTitre", resourceCulture);
            }
        }
        
        public static string Magasin_Changer_ListeTitre {
            get {
                return ResourceManager.GetString("Magasin_Changer_ListeTitre", resourceCulture);
            }
        }
        
        public static string Magasin_Changer_Choisir {
            get {
                return ResourceManager.GetString("Magasin_Changer_Choisir", resourceCulture);
            }
        }
        
        public static string Magasin_Changer_ChoisirMap {
            get {
                return ResourceManager.GetString("Magasin_Changer_ChoisirMap", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Horaires {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Horaires", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_OuverturesExceptionnelles {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_OuverturesExceptionnelles", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_FermeturesExceptionnelles {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_FermeturesExceptionnelles", resourceCulture);
            }
        }
        
        public static string Magasin_ChatClient_TitreVue {
            get {
                return ResourceManager.GetString("Magasin_ChatClient_TitreVue", resourceCulture);
            }
        }
        
        public static string Plan_Liste_TitreVue {
            get {
                return ResourceManager.GetString("Plan_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string Plan_MonPlan_TitreVue {
            get {
                return ResourceManager.GetString("Plan_MonPlan_TitreVue", resourceCulture);
            }
        }
        
        public static string Marche_Selection_PasOffre {
            get {
                return ResourceManager.GetString("Marche_Selection_PasOffre", resourceCulture);
            }
        }
        
        public static string Marche_Selection_AuLieuDe {
            get {
                return ResourceManager.GetString("Marche_Selection_AuLieuDe", resourceCulture);
            }
        }
        
        public static string Marche_Detail_TitreVue {
            get {
                return ResourceManager.GetString("Marche_Detail_TitreVue", resourceCulture);
            }
        }
        
        public static string Marche_VuePrincipale_TitreVue {
            get {
                return ResourceManager.GetString("Marche_VuePrincipale_TitreVue", resourceCulture);
            }
        }
        
        public static string Selection_General_TitreVue {
            get {
                return ResourceManager.GetString("Selection_General_TitreVue", resourceCulture);
            }
        }
        
        public static string Selection_General_TitreAchat {
            get {
                return ResourceManager.GetString("Selection_General_TitreAchat", resourceCulture);
            }
        }
        
        public static string Selection_General_TitreDecouvrir {
            get {
                return ResourceManager.GetString("Selection_General_TitreDecouvrir", resourceCulture);
            }
        }
        
        public static string Selection_General_TitreTop {
            get {
                return ResourceManager.GetString("Selection_General_TitreTop", resourceCulture);
            }
        }
        
        public static string Selection_General_TitrePhare {
            get {
                return ResourceManager.GetString("Selection_General_TitrePhare", resourceCulture);
            }
        }
        
        public static string Selection_Empty_Description {
            get {
                return ResourceManager.GetString("Selection_Empty_Description", resourceCulture);
            }
        }
        
        public static string Notification_PopUp_Refuser {
            get {
                return ResourceManager.GetString("Notification_PopUp_Refuser", resourceCulture);
            }
        }
        
        public static string Notification_PopUp_Accepter {
            get {
                return ResourceManager.GetString("Notification_PopUp_Accepter", resourceCulture);
            }
        }
        
        public static string Notification_Bons_Titre {
            get {
                return ResourceManager.GetString("Notification_Bons_Titre", resourceCulture);
            }
        }
        
        public static string Notification_Bons_Description {
            get {
                return ResourceManager.GetString("Notification_Bons_Description", resourceCulture);
            }
        }
        
        public static string Notification_Grattage_Titre {
            get {
                return ResourceManager.GetString("Notification_Grattage_Titre", resourceCulture);
            }
        }
        
        public static string Notification_Grattage_Description {
            get {
                return ResourceManager.GetString("Notification_Grattage_Description", resourceCulture);
            }
        }
        
        public static string Notification_Weko_Titre {
            get {
                return ResourceManager.GetString("Notification_Weko_Titre", resourceCulture);
            }
        }
        
        public static string Notification_Weko_Description {
            get {
                return ResourceManager.GetString("Notification_Weko_Description", resourceCulture);
            }
        }
        
        public static string Notification_PopUp_PlusTard {
            get {
                return ResourceManager.GetString("Notification_PopUp_PlusTard", resourceCulture);
            }
        }
        
        public static string Notification_RGPD_Titre {
            get {
                return ResourceManager.GetString("Notification_RGPD_Titre", resourceCulture);
            }
        }
        
        public static string Notification_RGPD_Description {
            get {
                return ResourceManager.GetString("Notification_RGPD_Description", resourceCulture);
            }
        }
        
        public static string Notification_ChangerMagasin_Titre {
            get {
                return ResourceManager.GetString("Notification_ChangerMagasin_Titre", resourceCulture);
            }
        }
        
        public static string Notification_ChangerMagasin_ContenuAutre {
            get {
                return ResourceManager.GetString("Notification_ChangerMagasin_ContenuAutre", resourceCulture);
            }
        }
        
        public static string Notification_ChangerMagasin_Contenu {
            get {
                return ResourceManager.GetString("Notification_ChangerMagasin_Contenu", resourceCulture);
            }
        }
        
        public static string Notification_ChangerMagasin_Question {
            get {
                return ResourceManager.GetString("Notification_ChangerMagasin_Question", resourceCulture);
            }
        }
        
        public static string CentreNotification_Notification_DateRecent {
            get {
                return ResourceManager.GetString("CentreNotification_Notification_DateRecent", resourceCulture);
            }
        }
        
        public static string CentreNotification_Notification_DateNHeures {
            get {
                return ResourceManager.GetString("CentreNotification_Notification_DateNHeures", resourceCulture);
            }
        }
        
        public static string CentreNotification_Notification_DateNJours {
            get {
                return ResourceManager.GetString("CentreNotification_Notification_DateNJours", resourceCulture);
            }
        }
        
        public static string Tuto_SelectionMagasin_Autours {
            get {
                return ResourceManager.GetString("Tuto_SelectionMagasin_Autours", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_PasInternet {
            get {
                return ResourceManager.GetString("Tuto_Presentation_PasInternet", resourceCulture);
            }
        }
        
        public static string Tuto_SelectionMagasin_Validation {
            get {
                return ResourceManager.GetString("Tuto_SelectionMagasin_Validation", resourceCulture);
            }
        }
        
        public static string Tuto_SelectionMagasin_Erreur {
            get {
                return ResourceManager.GetString("Tuto_SelectionMagasin_Erreur", resourceCulture);
            }
        }
        
        public static string Prospectus_Liste_TitreVue {
            get {
                return ResourceManager.GetString("Prospectus_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string ScanAchat_General_TitreVue {
            get {
                return ResourceManager.GetString("ScanAchat_General_TitreVue", resourceCulture);
            }
        }
        
        public static string ScanAchat_General_Scanner {
            get {
                return ResourceManager.GetString("ScanAchat_General_Scanner", resourceCulture);
            }
        }
        
        public static string ScanAchat_Dialog_Titre {
            get {
                return ResourceManager.GetString("ScanAchat_Dialog_Titre", resourceCulture);
            }
        }
        
        public static string GeolocationPopin_Dialog_DistanceMessage {
            get {
                return ResourceManager.GetString("GeolocationPopin_Dialog_DistanceMessage", resourceCulture);
            }
        }
        
        public static string ScanAchat_Dialog_GeolocErrorMessage {
            get {
                return ResourceManager.GetString("ScanAchat_Dialog_GeolocErrorMessage", resourceCulture);
            }
        }
        
        public static string GeolocationPopin_Dialog_Continuer {
            get {
                return ResourceManager.GetString("GeolocationPopin_Dialog_Continuer", resourceCulture);
            }
        }
        
        public static string GeolocationPopin_Dialog_Quitter {
            get {
                return ResourceManager.GetString("GeolocationPopin_Dialog_Quitter", resourceCulture);
            }
        }
        
        public static string GeolocationPopin_Placeholder_Address {
            get {
                return ResourceManager.GetString("GeolocationPopin_Placeholder_Address", resourceCulture);
            }
        }
        
        public static string Preferences_General_Titre {
            get {
                return ResourceManager.GetString("Preferences_General_Titre", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_Titre {
            get {
                return ResourceManager.GetString("Preferences_Consentement_Titre", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_OffresPersonnalisees {
            get {
                return ResourceManager.GetString("Preferences_Consentement_OffresPersonnalisees", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_Titre {
            get {
                return ResourceManager.GetString("Preferences_Notifications_Titre", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_Titre {
            get {
                return ResourceManager.GetString("Preferences_Reglages_Titre", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_VeilleTitre {
            get {
                return ResourceManager.GetString("Preferences_Reglages_VeilleTitre", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_VeilleDesactiver {
            get {
                return ResourceManager.GetString("Preferences_Reglages_VeilleDesactiver", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_NotificationsTitre {
            get {
                return ResourceManager.GetString("Preferences_Reglages_NotificationsTitre", resourceCulture);
            }
        }
        
        public static string Reglages_Notification_Promo {
            get {
                return ResourceManager.GetString("Reglages_Notification_Promo", resourceCulture);
            }
        }
        
        public static string Reglages_Notification_Jeux {
            get {
                return ResourceManager.GetString("Reglages_Notification_Jeux", resourceCulture);
            }
        }
        
        public static string Reglages_Support_AlloTormelia {
            get {
                return ResourceManager.GetString("Reglages_Support_AlloTormelia", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_DevTitre {
            get {
                return ResourceManager.GetString("Preferences_Reglages_DevTitre", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_DevViderCache {
            get {
                return ResourceManager.GetString("Preferences_Reglages_DevViderCache", resourceCulture);
            }
        }
        
        public static string Compte_Deconnecter_Titre {
            get {
                return ResourceManager.GetString("Compte_Deconnecter_Titre", resourceCulture);
            }
        }
        
        public static string Compte_Deconnecter_Description {
            get {
                return ResourceManager.GetString("Compte_Deconnecter_Description", resourceCulture);
            }
        }
        
        public static string Compte_Deconnecter_Ok {
            get {
                return ResourceManager.GetString("Compte_Deconnecter_Ok", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_DevEnvoyerToken {
            get {
                return ResourceManager.GetString("Preferences_Reglages_DevEnvoyerToken", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_AfficherBatchId {
            get {
                return ResourceManager.GetString("Preferences_Reglages_AfficherBatchId", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_ReinitialiserIndicateursNouveauxAvantages {
            get {
                return ResourceManager.GetString("Preferences_Reglages_ReinitialiserIndicateursNouveauxAvantages", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_WebViewDesactiverCache {
            get {
                return ResourceManager.GetString("Preferences_Reglages_WebViewDesactiverCache", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_ReglagesSysteme {
            get {
                return ResourceManager.GetString("Preferences_Reglages_ReglagesSysteme", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_RGPDTitre {
            get {
                return ResourceManager.GetString("Preferences_Reglages_RGPDTitre", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_RGPDPosition {
            get {
                return ResourceManager.GetString("Preferences_Reglages_RGPDPosition", resourceCulture);
            }
        }
        
        public static string Preferences_Reglages_RGPDNotification {
            get {
                return ResourceManager.GetString("Preferences_Reglages_RGPDNotification", resourceCulture);
            }
        }
        
        public static string InfoLegales_Charte_Titre {
            get {
                return ResourceManager.GetString("InfoLegales_Charte_Titre", resourceCulture);
            }
        }
        
        public static string TabBar_General_Memo {
            get {
                return ResourceManager.GetString("TabBar_General_Memo", resourceCulture);
            }
        }
        
        public static string Coupon_Scan_DescriptionPopUp {
            get {
                return ResourceManager.GetString("Coupon_Scan_DescriptionPopUp", resourceCulture);
            }
        }
        
        public static string Coupon_Scan_ErreurPopUp {
            get {
                return ResourceManager.GetString("Coupon_Scan_ErreurPopUp", resourceCulture);
            }
        }
        
        public static string Coupon_JourRestant_Multiple {
            get {
                return ResourceManager.GetString("Coupon_JourRestant_Multiple", resourceCulture);
            }
        }
        
        public static string Coupon_JourRestant_Dernier {
            get {
                return ResourceManager.GetString("Coupon_JourRestant_Dernier", resourceCulture);
            }
        }
        
        public static string Coupon_JourRestant_Simple {
            get {
                return ResourceManager.GetString("Coupon_JourRestant_Simple", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_MemoOK {
            get {
                return ResourceManager.GetString("Coupon_Cellule_MemoOK", resourceCulture);
            }
        }
        
        public static string ListeMemo_Reorganiser_TitreVue {
            get {
                return ResourceManager.GetString("ListeMemo_Reorganiser_TitreVue", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_TitreVue {
            get {
                return ResourceManager.GetString("ListeMemo_General_TitreVue", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_AjoutProduit {
            get {
                return ResourceManager.GetString("ListeMemo_General_AjoutProduit", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Ajout {
            get {
                return ResourceManager.GetString("ListeMemo_General_Ajout", resourceCulture);
            }
        }
        
        public static string ListeMemo_Recettes_Acces {
            get {
                return ResourceManager.GetString("ListeMemo_Recettes_Acces", resourceCulture);
            }
        }
        
        public static string ListeMemo_Produit_Prefix {
            get {
                return ResourceManager.GetString("ListeMemo_Produit_Prefix", resourceCulture);
            }
        }
        
        public static string ListeMemo_Recette_Prefix {
            get {
                return ResourceManager.GetString("ListeMemo_Recette_Prefix", resourceCulture);
            }
        }
        
        public static string ListeMemo_Option_SuppressionMultiple {
            get {
                return ResourceManager.GetString("ListeMemo_Option_SuppressionMultiple", resourceCulture);
            }
        }
        
        public static string ListeMemo_Option_Reorganiser {
            get {
                return ResourceManager.GetString("ListeMemo_Option_Reorganiser", resourceCulture);
            }
        }
        
        public static string ListeMemo_Suppression_TitrePopUp {
            get {
                return ResourceManager.GetString("ListeMemo_Suppression_TitrePopUp", resourceCulture);
            }
        }
        
        public static string ListeMemo_Suppression_DescriptionPopUp {
            get {
                return ResourceManager.GetString("ListeMemo_Suppression_DescriptionPopUp", resourceCulture);
            }
        }
        
        public static string ListeMemo_Suppression_Validation {
            get {
                return ResourceManager.GetString("ListeMemo_Suppression_Validation", resourceCulture);
            }
        }
        
        public static string ListeMemo_Suppression_Annulation {
            get {
                return ResourceManager.GetString("ListeMemo_Suppression_Annulation", resourceCulture);
            }
        }
        
        public static string ListeMemo_Scan_AjoutImpossible {
            get {
                return ResourceManager.GetString("ListeMemo_Scan_AjoutImpossible", resourceCulture);
            }
        }
        
        public static string ListeMemo_Navigation_MauvaisMagasin {
            get {
                return ResourceManager.GetString("ListeMemo_Navigation_MauvaisMagasin", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_ZoneAjoutVide {
            get {
                return ResourceManager.GetString("ListeMemo_General_ZoneAjoutVide", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Attention {
            get {
                return ResourceManager.GetString("ListeMemo_General_Attention", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_PopUpSuppressionLocal {
            get {
                return ResourceManager.GetString("ListeMemo_General_PopUpSuppressionLocal", resourceCulture);
            }
        }
        
        public static string ListeMemo_Bandeau_NonSync {
            get {
                return ResourceManager.GetString("ListeMemo_Bandeau_NonSync", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Expiration {
            get {
                return ResourceManager.GetString("ListeMemo_General_Expiration", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Valide {
            get {
                return ResourceManager.GetString("ListeMemo_General_Valide", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Scan {
            get {
                return ResourceManager.GetString("ListeMemo_General_Scan", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_SuggestionsProduits {
            get {
                return ResourceManager.GetString("ListeMemo_General_SuggestionsProduits", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_SousTitre {
            get {
                return ResourceManager.GetString("ListeMemo_General_SousTitre", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Titre {
            get {
                return ResourceManager.GetString("ListeMemo_General_Titre", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_Partager {
            get {
                return ResourceManager.GetString("ListeMemo_General_Partager", resourceCulture);
            }
        }
        
        public static string ListeMemo_Partage_Introduction {
            get {
                return ResourceManager.GetString("ListeMemo_Partage_Introduction", resourceCulture);
            }
        }
        
        public static string Recettes_General_Titre {
            get {
                return ResourceManager.GetString("Recettes_General_Titre", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_Valider {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_Valider", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_PlaceholderAdresse {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_PlaceholderAdresse", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_PlaceholderCodePostal {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_PlaceholderCodePostal", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_PlaceholderVille {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_PlaceholderVille", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_PlaceholderPays {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_PlaceholderPays", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_FermetureTitre {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_FermetureTitre", resourceCulture);
            }
        }
        
        public static string Ticket_SaisieAdresse_FermetureDescription {
            get {
                return ResourceManager.GetString("Ticket_SaisieAdresse_FermetureDescription", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_TitreVue {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_TitreVue", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_FormulaireTitre {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_FormulaireTitre", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_TitreValidationPopUp {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_TitreValidationPopUp", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_TitreEnvoisPopUp {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_TitreEnvoisPopUp", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_ReessayerPopUp {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_ReessayerPopUp", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_PasInternet {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_PasInternet", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_TitreVue {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_TitreVue", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_Suivant {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_Suivant", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_Selection {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_Selection", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_ToutSelectionner {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_ToutSelectionner", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_ToutDeselectionner {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_ToutDeselectionner", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_TitrePopUp {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_TitrePopUp", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_PasInternet {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_PasInternet", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_TitreVue {
            get {
                return ResourceManager.GetString("Ticket_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string Ticket_GenerationFichier_Nom {
            get {
                return ResourceManager.GetString("Ticket_GenerationFichier_Nom", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_DuplicataTitre {
            get {
                return ResourceManager.GetString("Ticket_Liste_DuplicataTitre", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_Reessayer {
            get {
                return ResourceManager.GetString("Ticket_Liste_Reessayer", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_EmailDescription {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_EmailDescription", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_Validation {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_Validation", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionElement_DateTicket {
            get {
                return ResourceManager.GetString("Ticket_SelectionElement_DateTicket", resourceCulture);
            }
        }
        
        public static string Ticket_Detail_TitreDemandeFacture {
            get {
                return ResourceManager.GetString("Ticket_Detail_TitreDemandeFacture", resourceCulture);
            }
        }
        
        public static string Ticket_Empty_Description {
            get {
                return ResourceManager.GetString("Ticket_Empty_Description", resourceCulture);
            }
        }
        
        public static string Ticket_SelectionAdresse_EmailPlaceHolder {
            get {
                return ResourceManager.GetString("Ticket_SelectionAdresse_EmailPlaceHolder", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_TitreVue {
            get {
                return ResourceManager.GetString("Avantages_Historique_TitreVue", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_Mentions {
            get {
                return ResourceManager.GetString("Avantages_Historique_Mentions", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_PasDeDonnees {
            get {
                return ResourceManager.GetString("Avantages_Historique_PasDeDonnees", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_NavBar {
            get {
                return ResourceManager.GetString("Avantages_Historique_NavBar", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_TitreSection {
            get {
                return ResourceManager.GetString("Avantages_Historique_TitreSection", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_EnCoursBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_EnCoursBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_FiniResultatInconnuBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_FiniResultatInconnuBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_EnCoursNonJouerBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_EnCoursNonJouerBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_FiniResultatConnuBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_FiniResultatConnuBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_FiniNonJouerBouton {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_FiniNonJouerBouton", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_TitreGagnant {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_TitreGagnant", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_SousTitreGagnant {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_SousTitreGagnant", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_BoutonSecondaire {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_BoutonSecondaire", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_ValeurLot {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_ValeurLot", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_JeuxCourant {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_JeuxCourant", resourceCulture);
            }
        }
        
        public static string Tombola_ModalDetail_Titre {
            get {
                return ResourceManager.GetString("Tombola_ModalDetail_Titre", resourceCulture);
            }
        }
        
        public static string Tombola_ModalDetail_Description {
            get {
                return ResourceManager.GetString("Tombola_ModalDetail_Description", resourceCulture);
            }
        }
        
        public static string Tombola_ModalDetail_Mention {
            get {
                return ResourceManager.GetString("Tombola_ModalDetail_Mention", resourceCulture);
            }
        }
        
        public static string Tombola_DefiListe_Titre {
            get {
                return ResourceManager.GetString("Tombola_DefiListe_Titre", resourceCulture);
            }
        }
        
        public static string Tombola_DefiListe_SousTitre {
            get {
                return ResourceManager.GetString("Tombola_DefiListe_SousTitre", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_Titre {
            get {
                return ResourceManager.GetString("Tombola_Jouer_Titre", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_InfoBulletins {
            get {
                return ResourceManager.GetString("Tombola_Jouer_InfoBulletins", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_ActionJeuEnCours {
            get {
                return ResourceManager.GetString("Tombola_Jouer_ActionJeuEnCours", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_ActionTirage {
            get {
                return ResourceManager.GetString("Tombola_Jouer_ActionTirage", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_TirageInfo {
            get {
                return ResourceManager.GetString("Tombola_Jouer_TirageInfo", resourceCulture);
            }
        }
        
        public static string Tombola_JouerTicket_Avec {
            get {
                return ResourceManager.GetString("Tombola_JouerTicket_Avec", resourceCulture);
            }
        }
        
        public static string Tombola_JouerTicket_MultipleBulletin {
            get {
                return ResourceManager.GetString("Tombola_JouerTicket_MultipleBulletin", resourceCulture);
            }
        }
        
        public static string Tombola_JouerTicket_SimpleBulletin {
            get {
                return ResourceManager.GetString("Tombola_JouerTicket_SimpleBulletin", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_EnCoursBoutonSeul {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_EnCoursBoutonSeul", resourceCulture);
            }
        }
        
        public static string Tombola_DefiListe_DateFin {
            get {
                return ResourceManager.GetString("Tombola_DefiListe_DateFin", resourceCulture);
            }
        }
        
        public static string Tombola_Commun_DateTirage {
            get {
                return ResourceManager.GetString("Tombola_Commun_DateTirage", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_Ticket {
            get {
                return ResourceManager.GetString("Tombola_Resultat_Ticket", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_Gagne {
            get {
                return ResourceManager.GetString("Tombola_Reveal_Gagne", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_MultipleGagne {
            get {
                return ResourceManager.GetString("Tombola_Reveal_MultipleGagne", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_PerduDesciption1 {
            get {
                return ResourceManager.GetString("Tombola_Reveal_PerduDesciption1", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_PerduDesciption2 {
            get {
                return ResourceManager.GetString("Tombola_Reveal_PerduDesciption2", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_NombreBulletinsJoues {
            get {
                return ResourceManager.GetString("Tombola_Historique_NombreBulletinsJoues", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_NombreDefis {
            get {
                return ResourceManager.GetString("Tombola_Historique_NombreDefis", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Titre {
            get {
                return ResourceManager.GetString("Tombola_Historique_Titre", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Perdu {
            get {
                return ResourceManager.GetString("Tombola_Historique_Perdu", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_PasJoue {
            get {
                return ResourceManager.GetString("Tombola_Historique_PasJoue", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_PasJoueProchainTirage {
            get {
                return ResourceManager.GetString("Tombola_Historique_PasJoueProchainTirage", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_PasGagne {
            get {
                return ResourceManager.GetString("Tombola_Historique_PasGagne", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Gagne1erLot {
            get {
                return ResourceManager.GetString("Tombola_Historique_Gagne1erLot", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Gagne2emeLot {
            get {
                return ResourceManager.GetString("Tombola_Historique_Gagne2emeLot", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Gagne3emeLot {
            get {
                return ResourceManager.GetString("Tombola_Historique_Gagne3emeLot", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_GagneGeneriqueLot {
            get {
                return ResourceManager.GetString("Tombola_Historique_GagneGeneriqueLot", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_GagneBon {
            get {
                return ResourceManager.GetString("Tombola_Reveal_GagneBon", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_MultipleBulletin {
            get {
                return ResourceManager.GetString("Tombola_Resultat_MultipleBulletin", resourceCulture);
            }
        }
        
        public static string Tombola_Reveal_MultipleGagneBon {
            get {
                return ResourceManager.GetString("Tombola_Reveal_MultipleGagneBon", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_UnJeuCourant {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_UnJeuCourant", resourceCulture);
            }
        }
        
        public static string Tombola_Sablier_Tirage {
            get {
                return ResourceManager.GetString("Tombola_Sablier_Tirage", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_EnCoursNonJouerBoutonSingulier {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_EnCoursNonJouerBoutonSingulier", resourceCulture);
            }
        }
        
        public static string Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBoutonPluriel {
            get {
                return ResourceManager.GetString("Tombola_JeuxListe_FiniGagnantAttenteRecuperationLotBoutonPluriel", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_NombreBulletinsJoueSingulier {
            get {
                return ResourceManager.GetString("Tombola_Historique_NombreBulletinsJoueSingulier", resourceCulture);
            }
        }
        
        public static string Tombola_Historique_Felicitations {
            get {
                return ResourceManager.GetString("Tombola_Historique_Felicitations", resourceCulture);
            }
        }
        
        public static string Tombola_Bulletin_Joues {
            get {
                return ResourceManager.GetString("Tombola_Bulletin_Joues", resourceCulture);
            }
        }
        
        public static string Tombola_Bulletin_Joue {
            get {
                return ResourceManager.GetString("Tombola_Bulletin_Joue", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_Titre {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_Titre", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_DescriptionContact {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_DescriptionContact", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_EntiteTel {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_EntiteTel", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_TitreEntite {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_TitreEntite", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_TitrePub {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_TitrePub", resourceCulture);
            }
        }
        
        public static string MesCommunications_Incitation_Enregistrer {
            get {
                return ResourceManager.GetString("MesCommunications_Incitation_Enregistrer", resourceCulture);
            }
        }
        
        public static string MesCommunications_Incitation_Selection {
            get {
                return ResourceManager.GetString("MesCommunications_Incitation_Selection", resourceCulture);
            }
        }
        
        public static string MesCommunications_Validation_Selection {
            get {
                return ResourceManager.GetString("MesCommunications_Validation_Selection", resourceCulture);
            }
        }
        
        public static string MesCommunications_Validation_MesBons {
            get {
                return ResourceManager.GetString("MesCommunications_Validation_MesBons", resourceCulture);
            }
        }
        
        public static string MesCommunications_Validation_Description {
            get {
                return ResourceManager.GetString("MesCommunications_Validation_Description", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_Pub1 {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_Pub1", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_Pub2 {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_Pub2", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_Pub3 {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_Pub3", resourceCulture);
            }
        }
        
        public static string MesCommunications_Compte_Pub4 {
            get {
                return ResourceManager.GetString("MesCommunications_Compte_Pub4", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_Enseigne {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_Enseigne", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_Achat {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_Achat", resourceCulture);
            }
        }
        
        public static string MesCommunication_Compte_EntiteMail1 {
            get {
                return ResourceManager.GetString("MesCommunication_Compte_EntiteMail1", resourceCulture);
            }
        }
        
        public static string MesCommunication_Compte_EntiteMail2 {
            get {
                return ResourceManager.GetString("MesCommunication_Compte_EntiteMail2", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_TitreEnseigne {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_TitreEnseigne", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_TitreAchat {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_TitreAchat", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_TicketDemat_Titre {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_TicketDemat_Titre", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_TicketDemat_SousTitre {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_TicketDemat_SousTitre", resourceCulture);
            }
        }
        
        public static string MesCommunications_Tuto_TicketDemat_Description {
            get {
                return ResourceManager.GetString("MesCommunications_Tuto_TicketDemat_Description", resourceCulture);
            }
        }
        
        public static string File_Liste_TitreVue {
            get {
                return ResourceManager.GetString("File_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string File_Liste_SectionTickets {
            get {
                return ResourceManager.GetString("File_Liste_SectionTickets", resourceCulture);
            }
        }
        
        public static string File_Liste_SectionFiles {
            get {
                return ResourceManager.GetString("File_Liste_SectionFiles", resourceCulture);
            }
        }
        
        public static string File_Liste_AutresRayons {
            get {
                return ResourceManager.GetString("File_Liste_AutresRayons", resourceCulture);
            }
        }
        
        public static string File_Ticket_Ready {
            get {
                return ResourceManager.GetString("File_Ticket_Ready", resourceCulture);
            }
        }
        
        public static string File_Ticket_Passe {
            get {
                return ResourceManager.GetString("File_Ticket_Passe", resourceCulture);
            }
        }
        
        public static string File_Ticket_Personne {
            get {
                return ResourceManager.GetString("File_Ticket_Personne", resourceCulture);
            }
        }
        
        public static string File_Ticket_Personnes {
            get {
                return ResourceManager.GetString("File_Ticket_Personnes", resourceCulture);
            }
        }
        
        public static string File_Rayon_Ferme {
            get {
                return ResourceManager.GetString("File_Rayon_Ferme", resourceCulture);
            }
        }
        
        public static string File_Rayon_SansTicket {
            get {
                return ResourceManager.GetString("File_Rayon_SansTicket", resourceCulture);
            }
        }
        
        public static string File_Ecran_BoutonValidation {
            get {
                return ResourceManager.GetString("File_Ecran_BoutonValidation", resourceCulture);
            }
        }
        
        public static string File_Ecran_BoutonReservation {
            get {
                return ResourceManager.GetString("File_Ecran_BoutonReservation", resourceCulture);
            }
        }
        
        public static string File_Ecran_NumeroTicket {
            get {
                return ResourceManager.GetString("File_Ecran_NumeroTicket", resourceCulture);
            }
        }
        
        public static string File_Details_Annulation {
            get {
                return ResourceManager.GetString("File_Details_Annulation", resourceCulture);
            }
        }
        
        public static string File_Ticket_Suppression {
            get {
                return ResourceManager.GetString("File_Ticket_Suppression", resourceCulture);
            }
        }
        
        public static string File_Ticket_StatutLater {
            get {
                return ResourceManager.GetString("File_Ticket_StatutLater", resourceCulture);
            }
        }
        
        public static string File_Ticket_StatutAlmost {
            get {
                return ResourceManager.GetString("File_Ticket_StatutAlmost", resourceCulture);
            }
        }
        
        public static string File_Ticket_StatutPassed {
            get {
                return ResourceManager.GetString("File_Ticket_StatutPassed", resourceCulture);
            }
        }
        
        public static string File_Details_StatutAttente {
            get {
                return ResourceManager.GetString("File_Details_StatutAttente", resourceCulture);
            }
        }
        
        public static string File_Details_StatutVide {
            get {
                return ResourceManager.GetString("File_Details_StatutVide", resourceCulture);
            }
        }
        
        public static string File_Toast_QuitterFile {
            get {
                return ResourceManager.GetString("File_Toast_QuitterFile", resourceCulture);
            }
        }
        
        public static string File_Toast_SuppressionTicket {
            get {
                return ResourceManager.GetString("File_Toast_SuppressionTicket", resourceCulture);
            }
        }
        
        public static string File_Commun_Est {
            get {
                return ResourceManager.GetString("File_Commun_Est", resourceCulture);
            }
        }
        
        public static string File_Commun_Sont {
            get {
                return ResourceManager.GetString("File_Commun_Sont", resourceCulture);
            }
        }
        
        public static string File_Commun_Minutes {
            get {
                return ResourceManager.GetString("File_Commun_Minutes", resourceCulture);
            }
        }
        
        public static string File_Commun_Minute {
            get {
                return ResourceManager.GetString("File_Commun_Minute", resourceCulture);
            }
        }
        
        public static string File_Notification_Titre {
            get {
                return ResourceManager.GetString("File_Notification_Titre", resourceCulture);
            }
        }
        
        public static string File_Notification_Description {
            get {
                return ResourceManager.GetString("File_Notification_Description", resourceCulture);
            }
        }
        
        public static string PCE_IdentificationSaisieMail_Titre {
            get {
                return ResourceManager.GetString("PCE_IdentificationSaisieMail_Titre", resourceCulture);
            }
        }
        
        public static string PCE_IdentificationSaisieMail_ErreurMail {
            get {
                return ResourceManager.GetString("PCE_IdentificationSaisieMail_ErreurMail", resourceCulture);
            }
        }
        
        public static string PCE_IdentificationSaisieMail_Description {
            get {
                return ResourceManager.GetString("PCE_IdentificationSaisieMail_Description", resourceCulture);
            }
        }
        
        public static string PCE_IdentificationSaisieMail_Fermeture {
            get {
                return ResourceManager.GetString("PCE_IdentificationSaisieMail_Fermeture", resourceCulture);
            }
        }
        
        public static string PCE_IncitationSaisieMail_Description {
            get {
                return ResourceManager.GetString("PCE_IncitationSaisieMail_Description", resourceCulture);
            }
        }
        
        public static string PCE_IncitationSaisieMail_Quitter {
            get {
                return ResourceManager.GetString("PCE_IncitationSaisieMail_Quitter", resourceCulture);
            }
        }
        
        public static string PCE_IncitationSaisieMail_Saisir {
            get {
                return ResourceManager.GetString("PCE_IncitationSaisieMail_Saisir", resourceCulture);
            }
        }
        
        public static string ProspectusParRayon_ListeProduits_MemoOK {
            get {
                return ResourceManager.GetString("ProspectusParRayon_ListeProduits_MemoOK", resourceCulture);
            }
        }
        
        public static string ProspectusParRayon_ListeProduits_ListeMemo {
            get {
                return ResourceManager.GetString("ProspectusParRayon_ListeProduits_ListeMemo", resourceCulture);
            }
        }
        
        public static string ProspectusParRayon_ListeProduits_AccesProduit {
            get {
                return ResourceManager.GetString("ProspectusParRayon_ListeProduits_AccesProduit", resourceCulture);
            }
        }
        
        public static string Plus_Acces_InfoProduit {
            get {
                return ResourceManager.GetString("Plus_Acces_InfoProduit", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_QuantiteGagnerSimple {
            get {
                return ResourceManager.GetString("Tombola_Resultat_QuantiteGagnerSimple", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_QuantiteGagnerMultiple {
            get {
                return ResourceManager.GetString("Tombola_Resultat_QuantiteGagnerMultiple", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_Titre {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_SousTitre {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_SousTitre", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_TitreIncitation {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_TitreIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_DescriptionIncitation {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_DescriptionIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_TitreAdresse {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_TitreAdresse", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_IncitationAdresse {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_IncitationAdresse", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_Lexique {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_Lexique", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_AdresseNumero {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_AdresseNumero", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_AdresseVoie {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_AdresseVoie", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_AdresseCP {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_AdresseCP", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_AdresseVille {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_AdresseVille", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_Suivant {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_Suivant", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_Retour {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_Retour", resourceCulture);
            }
        }
        
        public static string CreationFid_SaisieInfo_Blocage {
            get {
                return ResourceManager.GetString("CreationFid_SaisieInfo_Blocage", resourceCulture);
            }
        }
        
        public static string CreationFid_GeoPostal_Vide {
            get {
                return ResourceManager.GetString("CreationFid_GeoPostal_Vide", resourceCulture);
            }
        }
        
        public static string CreationFid_GeoPostal_PasDeResultat {
            get {
                return ResourceManager.GetString("CreationFid_GeoPostal_PasDeResultat", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_TitreIncitation {
            get {
                return ResourceManager.GetString("CreationFid_Contact_TitreIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_DescriptionIncitation {
            get {
                return ResourceManager.GetString("CreationFid_Contact_DescriptionIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_TitreAriane {
            get {
                return ResourceManager.GetString("CreationFid_Contact_TitreAriane", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_DescriptionMail {
            get {
                return ResourceManager.GetString("CreationFid_Contact_DescriptionMail", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_DescriptionMobile {
            get {
                return ResourceManager.GetString("CreationFid_Contact_DescriptionMobile", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_CGU {
            get {
                return ResourceManager.GetString("CreationFid_Contact_CGU", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_Article5 {
            get {
                return ResourceManager.GetString("CreationFid_Contact_Article5", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_ValidationCGU {
            get {
                return ResourceManager.GetString("CreationFid_Contact_ValidationCGU", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_Suivant {
            get {
                return ResourceManager.GetString("CreationFid_Contact_Suivant", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_Retour {
            get {
                return ResourceManager.GetString("CreationFid_Contact_Retour", resourceCulture);
            }
        }
        
        public static string CreationFid_Contact_Legal {
            get {
                return ResourceManager.GetString("CreationFid_Contact_Legal", resourceCulture);
            }
        }
        
        public static string PCE_Communication_Email {
            get {
                return ResourceManager.GetString("PCE_Communication_Email", resourceCulture);
            }
        }
        
        public static string PCE_Communication_OffrePerso {
            get {
                return ResourceManager.GetString("PCE_Communication_OffrePerso", resourceCulture);
            }
        }
        
        public static string PCE_Contact_Titre {
            get {
                return ResourceManager.GetString("PCE_Contact_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_PCE_TitreAriane {
            get {
                return ResourceManager.GetString("CreationFid_PCE_TitreAriane", resourceCulture);
            }
        }
        
        public static string CreationFid_PCE_TitreIncitation {
            get {
                return ResourceManager.GetString("CreationFid_PCE_TitreIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_PCE_DescriptionIncitation {
            get {
                return ResourceManager.GetString("CreationFid_PCE_DescriptionIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_PCE_Choix {
            get {
                return ResourceManager.GetString("CreationFid_PCE_Choix", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_TitreIncitation {
            get {
                return ResourceManager.GetString("CreationFid_Password_TitreIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_TitreAriane {
            get {
                return ResourceManager.GetString("CreationFid_Password_TitreAriane", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_ErreurLongueur {
            get {
                return ResourceManager.GetString("CreationFid_Password_ErreurLongueur", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_Validation {
            get {
                return ResourceManager.GetString("CreationFid_Password_Validation", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_Different {
            get {
                return ResourceManager.GetString("CreationFid_Password_Different", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_Saisie {
            get {
                return ResourceManager.GetString("CreationFid_Password_Saisie", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_Confirmation {
            get {
                return ResourceManager.GetString("CreationFid_Password_Confirmation", resourceCulture);
            }
        }
        
        public static string CreationFid_Erreur_Titre {
            get {
                return ResourceManager.GetString("CreationFid_Erreur_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_Erreur_Description {
            get {
                return ResourceManager.GetString("CreationFid_Erreur_Description", resourceCulture);
            }
        }
        
        public static string CreationFid_Confirmation_Description {
            get {
                return ResourceManager.GetString("CreationFid_Confirmation_Description", resourceCulture);
            }
        }
        
        public static string CreationFid_Confirmation_Titre {
            get {
                return ResourceManager.GetString("CreationFid_Confirmation_Titre", resourceCulture);
            }
        }
        
        public static string CreationFid_Confirmation_Connexion {
            get {
                return ResourceManager.GetString("CreationFid_Confirmation_Connexion", resourceCulture);
            }
        }
        
        public static string CreationFid_Confirmation_Attention {
            get {
                return ResourceManager.GetString("CreationFid_Confirmation_Attention", resourceCulture);
            }
        }
        
        public static string CreationFid_Confirmation_Securite {
            get {
                return ResourceManager.GetString("CreationFid_Confirmation_Securite", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_DescriptionIncitation {
            get {
                return ResourceManager.GetString("CreationFid_Password_DescriptionIncitation", resourceCulture);
            }
        }
        
        public static string CreationFid_Password_Securite {
            get {
                return ResourceManager.GetString("CreationFid_Password_Securite", resourceCulture);
            }
        }
        
        public static string Tuto_Enseigne_TitrePage {
            get {
                return ResourceManager.GetString("Tuto_Enseigne_TitrePage", resourceCulture);
            }
        }
        
        public static string Tuto_Achat_TitrePage {
            get {
                return ResourceManager.GetString("Tuto_Achat_TitrePage", resourceCulture);
            }
        }
        
        public static string Tuto_TicketDemat_TitrePage {
            get {
                return ResourceManager.GetString("Tuto_TicketDemat_TitrePage", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_RecuperationLots {
            get {
                return ResourceManager.GetString("Tombola_Resultat_RecuperationLots", resourceCulture);
            }
        }
        
        public static string Tombola_Resultat_RecuperationLot {
            get {
                return ResourceManager.GetString("Tombola_Resultat_RecuperationLot", resourceCulture);
            }
        }
        
        public static string ListeMemo_General_SousTitreSingulier {
            get {
                return ResourceManager.GetString("ListeMemo_General_SousTitreSingulier", resourceCulture);
            }
        }
        
        public static string ListeMemo_Reorganiser_Valider {
            get {
                return ResourceManager.GetString("ListeMemo_Reorganiser_Valider", resourceCulture);
            }
        }
        
        public static string Jeux_Tombola_EnCours {
            get {
                return ResourceManager.GetString("Jeux_Tombola_EnCours", resourceCulture);
            }
        }
        
        public static string Jeux_Weko_HeaderProchainTirage {
            get {
                return ResourceManager.GetString("Jeux_Weko_HeaderProchainTirage", resourceCulture);
            }
        }
        
        public static string Compte_ErreurCarte_Description {
            get {
                return ResourceManager.GetString("Compte_ErreurCarte_Description", resourceCulture);
            }
        }
        
        public static string Scan_RefusCamera_Titre {
            get {
                return ResourceManager.GetString("Scan_RefusCamera_Titre", resourceCulture);
            }
        }
        
        public static string Scan_RefusCamera_Description {
            get {
                return ResourceManager.GetString("Scan_RefusCamera_Description", resourceCulture);
            }
        }
        
        public static string Jeux_Consultation_Reglement {
            get {
                return ResourceManager.GetString("Jeux_Consultation_Reglement", resourceCulture);
            }
        }
        
        public static string Tombola_PasdeJeux_Header {
            get {
                return ResourceManager.GetString("Tombola_PasdeJeux_Header", resourceCulture);
            }
        }
        
        public static string Tombola_Actuellement_Header {
            get {
                return ResourceManager.GetString("Tombola_Actuellement_Header", resourceCulture);
            }
        }
        
        public static string Accueil_ScanAchat_Tuile {
            get {
                return ResourceManager.GetString("Accueil_ScanAchat_Tuile", resourceCulture);
            }
        }
        
        public static string FicheProduit_Scan_Bouton {
            get {
                return ResourceManager.GetString("FicheProduit_Scan_Bouton", resourceCulture);
            }
        }
        
        public static string Accueil_Carte_PleinEcran {
            get {
                return ResourceManager.GetString("Accueil_Carte_PleinEcran", resourceCulture);
            }
        }
        
        public static string Raccourci_Carte_Description {
            get {
                return ResourceManager.GetString("Raccourci_Carte_Description", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_AucunBulletins {
            get {
                return ResourceManager.GetString("Tombola_Jouer_AucunBulletins", resourceCulture);
            }
        }
        
        public static string Tombola_Jouer_SingulierBulletin {
            get {
                return ResourceManager.GetString("Tombola_Jouer_SingulierBulletin", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_MasquerNumCarteFid {
            get {
                return ResourceManager.GetString("Compte_MonCompte_MasquerNumCarteFid", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_Modal_Description {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_Modal_Description", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_Modal_Titre {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_Modal_Titre", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_Modal_SousTitre {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_Modal_SousTitre", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_OublieCode_Titre {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_OublieCode_Titre", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_OublieCode_Description {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_OublieCode_Description", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_OublieCode_OK {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_OublieCode_OK", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_OublieCode_Annuler {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_OublieCode_Annuler", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_ErreurSaisie_Titre {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_ErreurSaisie_Titre", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_ErreurSaisie_TitreCarteBloque {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_ErreurSaisie_TitreCarteBloque", resourceCulture);
            }
        }
        
        public static string MasquerNumCarteFid_ErreurSaisie_Description {
            get {
                return ResourceManager.GetString("MasquerNumCarteFid_ErreurSaisie_Description", resourceCulture);
            }
        }
        
        public static string Prospectus_Errata_Titre {
            get {
                return ResourceManager.GetString("Prospectus_Errata_Titre", resourceCulture);
            }
        }
        
        public static string Errata_Lecteur_Titre {
            get {
                return ResourceManager.GetString("Errata_Lecteur_Titre", resourceCulture);
            }
        }
        
        public static string Raccourci_InfoProd_Description {
            get {
                return ResourceManager.GetString("Raccourci_InfoProd_Description", resourceCulture);
            }
        }
        
        public static string Raccourci_Memo_Description {
            get {
                return ResourceManager.GetString("Raccourci_Memo_Description", resourceCulture);
            }
        }
        
        public static string LuckCart_ConfirmationEmail_Description {
            get {
                return ResourceManager.GetString("LuckCart_ConfirmationEmail_Description", resourceCulture);
            }
        }
        
        public static string LuckCart_ConfirmationEmail_Modifier {
            get {
                return ResourceManager.GetString("LuckCart_ConfirmationEmail_Modifier", resourceCulture);
            }
        }
        
        public static string LuckCart_ConfirmationEmail_Confirmer {
            get {
                return ResourceManager.GetString("LuckCart_ConfirmationEmail_Confirmer", resourceCulture);
            }
        }
        
        public static string LuckCart_ModificationEmail_Title {
            get {
                return ResourceManager.GetString("LuckCart_ModificationEmail_Title", resourceCulture);
            }
        }
        
        public static string LuckCart_ModificationEmail_Valider {
            get {
                return ResourceManager.GetString("LuckCart_ModificationEmail_Valider", resourceCulture);
            }
        }
        
        public static string FileAttente_Dialog_Titre {
            get {
                return ResourceManager.GetString("FileAttente_Dialog_Titre", resourceCulture);
            }
        }
        
        public static string FileAttente_Dialog_GeolocErrorMessage {
            get {
                return ResourceManager.GetString("FileAttente_Dialog_GeolocErrorMessage", resourceCulture);
            }
        }
        
        public static string FileAttente_Cancel_Titre {
            get {
                return ResourceManager.GetString("FileAttente_Cancel_Titre", resourceCulture);
            }
        }
        
        public static string FileAttente_Cancel_Message {
            get {
                return ResourceManager.GetString("FileAttente_Cancel_Message", resourceCulture);
            }
        }
        
        public static string CodeSecret_Oublie_Title {
            get {
                return ResourceManager.GetString("CodeSecret_Oublie_Title", resourceCulture);
            }
        }
        
        public static string Compte_VerificationCode_Titre {
            get {
                return ResourceManager.GetString("Compte_VerificationCode_Titre", resourceCulture);
            }
        }
        
        public static string Compte_VerificationCode_Description {
            get {
                return ResourceManager.GetString("Compte_VerificationCode_Description", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_CommunicationSectionTitre {
            get {
                return ResourceManager.GetString("Preferences_Notifications_CommunicationSectionTitre", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_CommunicationText {
            get {
                return ResourceManager.GetString("Preferences_Notifications_CommunicationText", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_CommunicationLink {
            get {
                return ResourceManager.GetString("Preferences_Notifications_CommunicationLink", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_ChoixEmail {
            get {
                return ResourceManager.GetString("Preferences_Notifications_ChoixEmail", resourceCulture);
            }
        }
        
        public static string Preferences_Notifications_ChoixSMS {
            get {
                return ResourceManager.GetString("Preferences_Notifications_ChoixSMS", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_OffresPart1 {
            get {
                return ResourceManager.GetString("Preferences_Consentement_OffresPart1", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_OffresPart2 {
            get {
                return ResourceManager.GetString("Preferences_Consentement_OffresPart2", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_OffresPart3 {
            get {
                return ResourceManager.GetString("Preferences_Consentement_OffresPart3", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_OffresPart4 {
            get {
                return ResourceManager.GetString("Preferences_Consentement_OffresPart4", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_ContactIntroduction {
            get {
                return ResourceManager.GetString("Preferences_Consentement_ContactIntroduction", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_ContactDescription {
            get {
                return ResourceManager.GetString("Preferences_Consentement_ContactDescription", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_MobilePhone {
            get {
                return ResourceManager.GetString("Preferences_Consentement_MobilePhone", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_Mail {
            get {
                return ResourceManager.GetString("Preferences_Consentement_Mail", resourceCulture);
            }
        }
        
        public static string Preferences_Consentement_ModifyInfosPerso {
            get {
                return ResourceManager.GetString("Preferences_Consentement_ModifyInfosPerso", resourceCulture);
            }
        }
        
        public static string OneTrust_Traceur_access {
            get {
                return ResourceManager.GetString("OneTrust_Traceur_access", resourceCulture);
            }
        }
        
        public static string Jeux_JouerWeko_ErreurServeur {
            get {
                return ResourceManager.GetString("Jeux_JouerWeko_ErreurServeur", resourceCulture);
            }
        }
        
        public static string Maintenance_Error_Title {
            get {
                return ResourceManager.GetString("Maintenance_Error_Title", resourceCulture);
            }
        }
        
        public static string Maintenance_Error_Message {
            get {
                return ResourceManager.GetString("Maintenance_Error_Message", resourceCulture);
            }
        }
        
        public static string Magasin_ReseauxSociaux_Visiter {
            get {
                return ResourceManager.GetString("Magasin_ReseauxSociaux_Visiter", resourceCulture);
            }
        }
        
        public static string Ticket_Detail_Indisponible {
            get {
                return ResourceManager.GetString("Ticket_Detail_Indisponible", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Liste_TitreVue {
            get {
                return ResourceManager.GetString("CarteCadeau_Liste_TitreVue", resourceCulture);
            }
        }
        
        public static string CarteCadeau_EmptyMode_Titre {
            get {
                return ResourceManager.GetString("CarteCadeau_EmptyMode_Titre", resourceCulture);
            }
        }
        
        public static string CarteCadeau_EmptyMode_Description {
            get {
                return ResourceManager.GetString("CarteCadeau_EmptyMode_Description", resourceCulture);
            }
        }
        
        public static string Scan_CarteCadeau_Indication {
            get {
                return ResourceManager.GetString("Scan_CarteCadeau_Indication", resourceCulture);
            }
        }
        
        public static string CarteCadeau_VerificationCode_Titre {
            get {
                return ResourceManager.GetString("CarteCadeau_VerificationCode_Titre", resourceCulture);
            }
        }
        
        public static string CarteCadeau_VerificationCode_Description {
            get {
                return ResourceManager.GetString("CarteCadeau_VerificationCode_Description", resourceCulture);
            }
        }
        
        public static string CarteCadeau_VerificationCode_CodeSecret {
            get {
                return ResourceManager.GetString("CarteCadeau_VerificationCode_CodeSecret", resourceCulture);
            }
        }
        
        public static string Scan_CarteCadeau_SaisieManuel {
            get {
                return ResourceManager.GetString("Scan_CarteCadeau_SaisieManuel", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_CarteValable {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_CarteValable", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_CarteExpire {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_CarteExpire", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_Restant {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_Restant", resourceCulture);
            }
        }
        
        public static string CarteCadeau_EnTete_Solde {
            get {
                return ResourceManager.GetString("CarteCadeau_EnTete_Solde", resourceCulture);
            }
        }
        
        public static string CarteCadeau_EnTete_SoldeSuite {
            get {
                return ResourceManager.GetString("CarteCadeau_EnTete_SoldeSuite", resourceCulture);
            }
        }
        
        public static string CarteCadeau_AjoutCarte_Bouton {
            get {
                return ResourceManager.GetString("CarteCadeau_AjoutCarte_Bouton", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_AfficherNumero {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_AfficherNumero", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_Solde {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_Solde", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Error_Compris {
            get {
                return ResourceManager.GetString("CarteCadeau_Error_Compris", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Suppression_Titre {
            get {
                return ResourceManager.GetString("CarteCadeau_Suppression_Titre", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Suppression_Description {
            get {
                return ResourceManager.GetString("CarteCadeau_Suppression_Description", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Ajout_Toast {
            get {
                return ResourceManager.GetString("CarteCadeau_Ajout_Toast", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Suppression_DescriptionExpire {
            get {
                return ResourceManager.GetString("CarteCadeau_Suppression_DescriptionExpire", resourceCulture);
            }
        }
        
        public static string Notification_EmptyMode_Aucune {
            get {
                return ResourceManager.GetString("Notification_EmptyMode_Aucune", resourceCulture);
            }
        }
        
        public static string Notification_EmptyMode_Desactiver {
            get {
                return ResourceManager.GetString("Notification_EmptyMode_Desactiver", resourceCulture);
            }
        }
        
        public static string Notification_EmptyMode_PourMoment {
            get {
                return ResourceManager.GetString("Notification_EmptyMode_PourMoment", resourceCulture);
            }
        }
        
        public static string Notification_EmptyMode_Activation {
            get {
                return ResourceManager.GetString("Notification_EmptyMode_Activation", resourceCulture);
            }
        }
        
        public static string Compte_Generosite_ParcourGagnant {
            get {
                return ResourceManager.GetString("Compte_Generosite_ParcourGagnant", resourceCulture);
            }
        }
        
        public static string MonCompte_Doublon_Fid {
            get {
                return ResourceManager.GetString("MonCompte_Doublon_Fid", resourceCulture);
            }
        }
        
        public static string Compte_Carte_Remplacer {
            get {
                return ResourceManager.GetString("Compte_Carte_Remplacer", resourceCulture);
            }
        }
        
        public static string Compte_Carte_Dissocier {
            get {
                return ResourceManager.GetString("Compte_Carte_Dissocier", resourceCulture);
            }
        }
        
        public static string TicketFacture_Item_Facture {
            get {
                return ResourceManager.GetString("TicketFacture_Item_Facture", resourceCulture);
            }
        }
        
        public static string TicketFacture_Item_Factures {
            get {
                return ResourceManager.GetString("TicketFacture_Item_Factures", resourceCulture);
            }
        }
        
        public static string TicketFacture_Item_Garantie {
            get {
                return ResourceManager.GetString("TicketFacture_Item_Garantie", resourceCulture);
            }
        }
        
        public static string TicketFacture_Item_Garanties {
            get {
                return ResourceManager.GetString("TicketFacture_Item_Garanties", resourceCulture);
            }
        }
        
        public static string TicketFacture_Tabs_Date {
            get {
                return ResourceManager.GetString("TicketFacture_Tabs_Date", resourceCulture);
            }
        }
        
        public static string TicketFacture_Tabs_Magasins {
            get {
                return ResourceManager.GetString("TicketFacture_Tabs_Magasins", resourceCulture);
            }
        }
        
        public static string TicketFacture_Tabs_Garanties {
            get {
                return ResourceManager.GetString("TicketFacture_Tabs_Garanties", resourceCulture);
            }
        }
        
        public static string TicketFacture_Date_Header {
            get {
                return ResourceManager.GetString("TicketFacture_Date_Header", resourceCulture);
            }
        }
        
        public static string TicketFacture_Date_Historique {
            get {
                return ResourceManager.GetString("TicketFacture_Date_Historique", resourceCulture);
            }
        }
        
        public static string TicketFacture_ListeTicket_Titre {
            get {
                return ResourceManager.GetString("TicketFacture_ListeTicket_Titre", resourceCulture);
            }
        }
        
        public static string TicketFacture_Historique_TitreAnnée {
            get {
                return ResourceManager.GetString("TicketFacture_Historique_TitreAnnée", resourceCulture);
            }
        }
        
        public static string TicketFacture_Historique_TitreMois {
            get {
                return ResourceManager.GetString("TicketFacture_Historique_TitreMois", resourceCulture);
            }
        }
        
        public static string TicketFacture_Magasin_Recent {
            get {
                return ResourceManager.GetString("TicketFacture_Magasin_Recent", resourceCulture);
            }
        }
        
        public static string TicketFacture_Magasin_Autre {
            get {
                return ResourceManager.GetString("TicketFacture_Magasin_Autre", resourceCulture);
            }
        }
        
        public static string TicketFacture_Garantie_TitreSection {
            get {
                return ResourceManager.GetString("TicketFacture_Garantie_TitreSection", resourceCulture);
            }
        }
        
        public static string TicketFacture_Garantie_PasTicket {
            get {
                return ResourceManager.GetString("TicketFacture_Garantie_PasTicket", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Titre {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Titre", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Reductions {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Reductions", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Cagnotte {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Cagnotte", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_FactureBouton {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_FactureBouton", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Partager {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Partager", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Zoomer {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Zoomer", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Total {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Total", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_Avantage {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_Avantage", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_AvantagePetiteResolution {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_AvantagePetiteResolution", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_PartageTicket {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_PartageTicket", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_VoirFacture {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_VoirFacture", resourceCulture);
            }
        }
        
        public static string TicketFacture_Facture_Validation {
            get {
                return ResourceManager.GetString("TicketFacture_Facture_Validation", resourceCulture);
            }
        }
        
        public static string Commun_Modifier_Bouton {
            get {
                return ResourceManager.GetString("Commun_Modifier_Bouton", resourceCulture);
            }
        }
        
        public static string TicketFacture_Facture_Envoyer {
            get {
                return ResourceManager.GetString("TicketFacture_Facture_Envoyer", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonToActivate {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonToActivate", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonToActivateSingulier {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonToActivateSingulier", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonActivated {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonActivated", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonActivactedSingulier {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonActivactedSingulier", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_Titre {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_Description {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_Description", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_Jeux {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_Jeux", resourceCulture);
            }
        }
        
        public static string Commun_NonImplemente_Titre {
            get {
                return ResourceManager.GetString("Commun_NonImplemente_Titre", resourceCulture);
            }
        }
        
        public static string Commun_NonImplemente_Message {
            get {
                return ResourceManager.GetString("Commun_NonImplemente_Message", resourceCulture);
            }
        }
        
        public static string Avantage_Activer_EnTete {
            get {
                return ResourceManager.GetString("Avantage_Activer_EnTete", resourceCulture);
            }
        }
        
        public static string Avantage_Activer_Titre {
            get {
                return ResourceManager.GetString("Avantage_Activer_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_Activer_Scan {
            get {
                return ResourceManager.GetString("Avantage_Activer_Scan", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_EnTete {
            get {
                return ResourceManager.GetString("Avantage_Activable_EnTete", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_VoirPlus {
            get {
                return ResourceManager.GetString("Avantage_Activable_VoirPlus", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_MasquerTitre {
            get {
                return ResourceManager.GetString("Avantage_Activable_MasquerTitre", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_MasquerDescription {
            get {
                return ResourceManager.GetString("Avantage_Activable_MasquerDescription", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_ActiverDesBons {
            get {
                return ResourceManager.GetString("Avantage_Activable_ActiverDesBons", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_VoirMasquer {
            get {
                return ResourceManager.GetString("Avantage_Activable_VoirMasquer", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_Titre {
            get {
                return ResourceManager.GetString("Avantage_Activable_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_TitrePerso {
            get {
                return ResourceManager.GetString("Avantage_Activable_TitrePerso", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_TitreNonPerso {
            get {
                return ResourceManager.GetString("Avantage_Activable_TitreNonPerso", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_Disponibiliter {
            get {
                return ResourceManager.GetString("Avantage_Activable_Disponibiliter", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_DisponibiliterFutur {
            get {
                return ResourceManager.GetString("Avantage_Activable_DisponibiliterFutur", resourceCulture);
            }
        }
        
        public static string Avantage_Commun_Nouveau {
            get {
                return ResourceManager.GetString("Avantage_Commun_Nouveau", resourceCulture);
            }
        }
        
        public static string Avantage_Commun_Expiration {
            get {
                return ResourceManager.GetString("Avantage_Commun_Expiration", resourceCulture);
            }
        }
        
        public static string Avantage_Ajout_Titre {
            get {
                return ResourceManager.GetString("Avantage_Ajout_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_Ajout_Message {
            get {
                return ResourceManager.GetString("Avantage_Ajout_Message", resourceCulture);
            }
        }
        
        public static string BonAchat_Ajout_Confirmation {
            get {
                return ResourceManager.GetString("BonAchat_Ajout_Confirmation", resourceCulture);
            }
        }
        
        public static string Avantage_Masquer_Ajout {
            get {
                return ResourceManager.GetString("Avantage_Masquer_Ajout", resourceCulture);
            }
        }
        
        public static string Avantage_Masquer_Titre {
            get {
                return ResourceManager.GetString("Avantage_Masquer_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_Date {
            get {
                return ResourceManager.GetString("Avantage_Detail_Date", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_PasInteresse {
            get {
                return ResourceManager.GetString("Avantage_Detail_PasInteresse", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_Activer {
            get {
                return ResourceManager.GetString("Avantage_Detail_Activer", resourceCulture);
            }
        }
        
        public static string Avantage_Toast_Ajout {
            get {
                return ResourceManager.GetString("Avantage_Toast_Ajout", resourceCulture);
            }
        }
        
        public static string Avantage_Toast_Supprimer {
            get {
                return ResourceManager.GetString("Avantage_Toast_Supprimer", resourceCulture);
            }
        }
        
        public static string Avantage_Swipe_Indisponible {
            get {
                return ResourceManager.GetString("Avantage_Swipe_Indisponible", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonChargeTitre {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonChargeTitre", resourceCulture);
            }
        }
        
        public static string Avantage_Activer_EnTeteSingulier {
            get {
                return ResourceManager.GetString("Avantage_Activer_EnTeteSingulier", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_EnTeteSingulier {
            get {
                return ResourceManager.GetString("Avantage_Activable_EnTeteSingulier", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_TitreNonPersoUniqueSection {
            get {
                return ResourceManager.GetString("Avantage_Activable_TitreNonPersoUniqueSection", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_TitreConditionUtilisation {
            get {
                return ResourceManager.GetString("Avantage_Detail_TitreConditionUtilisation", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonAActiverTitre {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonAActiverTitre", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonAActiverDescription {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonAActiverDescription", resourceCulture);
            }
        }
        
        public static string Avantage_IncitationOptin_Description {
            get {
                return ResourceManager.GetString("Avantage_IncitationOptin_Description", resourceCulture);
            }
        }
        
        public static string Avantages_Tutorial_InfoChargement {
            get {
                return ResourceManager.GetString("Avantages_Tutorial_InfoChargement", resourceCulture);
            }
        }
        
        public static string Avantages_Tutorial_InfoPasser {
            get {
                return ResourceManager.GetString("Avantages_Tutorial_InfoPasser", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_TitreCodeBarre {
            get {
                return ResourceManager.GetString("Avantage_Detail_TitreCodeBarre", resourceCulture);
            }
        }
        
        public static string Avantage_IncitationOptin_Bouton {
            get {
                return ResourceManager.GetString("Avantage_IncitationOptin_Bouton", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_TitrePerimetreUtilisation {
            get {
                return ResourceManager.GetString("Avantage_Detail_TitrePerimetreUtilisation", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_TitreMentionLegale {
            get {
                return ResourceManager.GetString("Avantage_Detail_TitreMentionLegale", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonChargeDescription {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonChargeDescription", resourceCulture);
            }
        }
        
        public static string Avantage_IncitationFid_Titre {
            get {
                return ResourceManager.GetString("Avantage_IncitationFid_Titre", resourceCulture);
            }
        }
        
        public static string TicketFacture_DetailTicket_EconomieDescription {
            get {
                return ResourceManager.GetString("TicketFacture_DetailTicket_EconomieDescription", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_TitreConditionObtention {
            get {
                return ResourceManager.GetString("Avantage_Detail_TitreConditionObtention", resourceCulture);
            }
        }
        
        public static string Avantage_Activable_VoirActiver {
            get {
                return ResourceManager.GetString("Avantage_Activable_VoirActiver", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonSupprimerTitre {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonSupprimerTitre", resourceCulture);
            }
        }
        
        public static string Avantage_EmptyMode_BonSupprimerDescription {
            get {
                return ResourceManager.GetString("Avantage_EmptyMode_BonSupprimerDescription", resourceCulture);
            }
        }
        
        public static string Avantage_Activer_VoirAActiver {
            get {
                return ResourceManager.GetString("Avantage_Activer_VoirAActiver", resourceCulture);
            }
        }
        
        public static string Compte_SupprimerCarte_Titre {
            get {
                return ResourceManager.GetString("Compte_SupprimerCarte_Titre", resourceCulture);
            }
        }
        
        public static string Compte_SupprimerCarte_Description {
            get {
                return ResourceManager.GetString("Compte_SupprimerCarte_Description", resourceCulture);
            }
        }
        
        public static string Compte_SupprimerCarte_Ok {
            get {
                return ResourceManager.GetString("Compte_SupprimerCarte_Ok", resourceCulture);
            }
        }
        
        public static string Compte_ConfirmationSupprimerCarte_Titre {
            get {
                return ResourceManager.GetString("Compte_ConfirmationSupprimerCarte_Titre", resourceCulture);
            }
        }
        
        public static string Compte_ConfirmationSupprimerCarte_Description {
            get {
                return ResourceManager.GetString("Compte_ConfirmationSupprimerCarte_Description", resourceCulture);
            }
        }
        
        public static string Generic_Bouton_ListeMemo {
            get {
                return ResourceManager.GetString("Generic_Bouton_ListeMemo", resourceCulture);
            }
        }
        
        public static string Avantage_AjoutFutur_Titre {
            get {
                return ResourceManager.GetString("Avantage_AjoutFutur_Titre", resourceCulture);
            }
        }
        
        public static string Avantage_AjoutFutur_Message {
            get {
                return ResourceManager.GetString("Avantage_AjoutFutur_Message", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_ProduitEligibleSingulier {
            get {
                return ResourceManager.GetString("Avantage_Detail_ProduitEligibleSingulier", resourceCulture);
            }
        }
        
        public static string Avantage_Detail_ProduitEligiblePluriel {
            get {
                return ResourceManager.GetString("Avantage_Detail_ProduitEligiblePluriel", resourceCulture);
            }
        }
        
        public static string Avantage_IncitationFid_Description {
            get {
                return ResourceManager.GetString("Avantage_IncitationFid_Description", resourceCulture);
            }
        }
        
        public static string Avantage_IncitationFid_Bouton {
            get {
                return ResourceManager.GetString("Avantage_IncitationFid_Bouton", resourceCulture);
            }
        }
        
        public static string Magasin_AdresseFrame_Title {
            get {
                return ResourceManager.GetString("Magasin_AdresseFrame_Title", resourceCulture);
            }
        }
        
        public static string Home_QELMC_Description {
            get {
                return ResourceManager.GetString("Home_QELMC_Description", resourceCulture);
            }
        }
        
        public static string Home_QELMC_BoutonAction {
            get {
                return ResourceManager.GetString("Home_QELMC_BoutonAction", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Ticket {
            get {
                return ResourceManager.GetString("Home_Tuile_Ticket", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Avantages {
            get {
                return ResourceManager.GetString("Home_Tuile_Avantages", resourceCulture);
            }
        }
        
        public static string Home_DernierTicket_Titre {
            get {
                return ResourceManager.GetString("Home_DernierTicket_Titre", resourceCulture);
            }
        }
        
        public static string Home_DernierTicket_Message {
            get {
                return ResourceManager.GetString("Home_DernierTicket_Message", resourceCulture);
            }
        }
        
        public static string Home_DernierTicket_Validation {
            get {
                return ResourceManager.GetString("Home_DernierTicket_Validation", resourceCulture);
            }
        }
        
        public static string MaCarte_NoFid_CreationCarte {
            get {
                return ResourceManager.GetString("MaCarte_NoFid_CreationCarte", resourceCulture);
            }
        }
        
        public static string MaCarte_Fid_Solde {
            get {
                return ResourceManager.GetString("MaCarte_Fid_Solde", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step1_Title {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step1_Title", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step1_Description {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step1_Description", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step1_Detail {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step1_Detail", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step2_Title {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step2_Title", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step2_Description {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step2_Description", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step2_Detail {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step2_Detail", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step3_Title {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step3_Title", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step3_Description {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step3_Description", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step3_DescriptionNoFid {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step3_DescriptionNoFid", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step3_Detail {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step3_Detail", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step4_Title {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step4_Title", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step4_Description {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step4_Description", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step4_Detail {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step4_Detail", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step5_Title {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step5_Title", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step5_Description {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step5_Description", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step5_BoutonSortie {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step5_BoutonSortie", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step5_Detail {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step5_Detail", resourceCulture);
            }
        }
        
        public static string NavigationTutorial_Step5_DetailOnBoarding {
            get {
                return ResourceManager.GetString("NavigationTutorial_Step5_DetailOnBoarding", resourceCulture);
            }
        }
        
        public static string Magasin_Enseigne_Button {
            get {
                return ResourceManager.GetString("Magasin_Enseigne_Button", resourceCulture);
            }
        }
        
        public static string Compte_InfoPerso_CodePostalInvalid {
            get {
                return ResourceManager.GetString("Compte_InfoPerso_CodePostalInvalid", resourceCulture);
            }
        }
        
        public static string Home_CarburantInconnu_Titre {
            get {
                return ResourceManager.GetString("Home_CarburantInconnu_Titre", resourceCulture);
            }
        }
        
        public static string Home_CarburantInconnu_Bouton {
            get {
                return ResourceManager.GetString("Home_CarburantInconnu_Bouton", resourceCulture);
            }
        }
        
        public static string Home_CarburantConnu_Titre {
            get {
                return ResourceManager.GetString("Home_CarburantConnu_Titre", resourceCulture);
            }
        }
        
        public static string Home_CarburantPopin_Appliquer {
            get {
                return ResourceManager.GetString("Home_CarburantPopin_Appliquer", resourceCulture);
            }
        }
        
        public static string Home_CarburantPopin_Title {
            get {
                return ResourceManager.GetString("Home_CarburantPopin_Title", resourceCulture);
            }
        }
        
        public static string Home_Carburant_Indisponible {
            get {
                return ResourceManager.GetString("Home_Carburant_Indisponible", resourceCulture);
            }
        }
        
        public static string Home_Horaire_OpenAt {
            get {
                return ResourceManager.GetString("Home_Horaire_OpenAt", resourceCulture);
            }
        }
        
        public static string Home_Horaire_OuvreProchainement {
            get {
                return ResourceManager.GetString("Home_Horaire_OuvreProchainement", resourceCulture);
            }
        }
        
        public static string Home_HoraireExceptionnel_Ouverture {
            get {
                return ResourceManager.GetString("Home_HoraireExceptionnel_Ouverture", resourceCulture);
            }
        }
        
        public static string Home_HoraireExceptionnel_Fermeture {
            get {
                return ResourceManager.GetString("Home_HoraireExceptionnel_Fermeture", resourceCulture);
            }
        }
        
        public static string Prospectus_Liste_EmptyModeTitre {
            get {
                return ResourceManager.GetString("Prospectus_Liste_EmptyModeTitre", resourceCulture);
            }
        }
        
        public static string Prospectus_Liste_EmptyModeDescription {
            get {
                return ResourceManager.GetString("Prospectus_Liste_EmptyModeDescription", resourceCulture);
            }
        }
        
        public static string Home_CarteCadeau_SoldeSingulier {
            get {
                return ResourceManager.GetString("Home_CarteCadeau_SoldeSingulier", resourceCulture);
            }
        }
        
        public static string Home_CarteCadeau_SoldeMultiple {
            get {
                return ResourceManager.GetString("Home_CarteCadeau_SoldeMultiple", resourceCulture);
            }
        }
        
        public static string Maintenance_PopinMaintenanceGenerale_Titre {
            get {
                return ResourceManager.GetString("Maintenance_PopinMaintenanceGenerale_Titre", resourceCulture);
            }
        }
        
        public static string Maintenance_PopinMaintenanceGenerale_Titre2 {
            get {
                return ResourceManager.GetString("Maintenance_PopinMaintenanceGenerale_Titre2", resourceCulture);
            }
        }
        
        public static string Maintenance_PopinMaintenanceGenerale_Description {
            get {
                return ResourceManager.GetString("Maintenance_PopinMaintenanceGenerale_Description", resourceCulture);
            }
        }
        
        public static string Maintenance_PopinMaintenanceGenerale_Description2 {
            get {
                return ResourceManager.GetString("Maintenance_PopinMaintenanceGenerale_Description2", resourceCulture);
            }
        }
        
        public static string Maintenance_ToastMaintenanceGenerale_Description {
            get {
                return ResourceManager.GetString("Maintenance_ToastMaintenanceGenerale_Description", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestations_Title {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestations_Title", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestations_DateHeure_Title {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestations_DateHeure_Title", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestations_Header_Part1 {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestations_Header_Part1", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestations_Header_Part2 {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestations_Header_Part2", resourceCulture);
            }
        }
        
        public static string Pdv_Prestations_Header_Part1 {
            get {
                return ResourceManager.GetString("Pdv_Prestations_Header_Part1", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Selectionner_Type {
            get {
                return ResourceManager.GetString("PriseRendezVous_Selectionner_Type", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Tarif {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Tarif", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Description {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Description", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Horaire_Calendrier {
            get {
                return ResourceManager.GetString("PriseRendezVous_Horaire_Calendrier", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Horaire_Precedent {
            get {
                return ResourceManager.GetString("PriseRendezVous_Horaire_Precedent", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Horaire_Suivant {
            get {
                return ResourceManager.GetString("PriseRendezVous_Horaire_Suivant", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Horaire_Valider {
            get {
                return ResourceManager.GetString("PriseRendezVous_Horaire_Valider", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Horaire_NonDisponible {
            get {
                return ResourceManager.GetString("PriseRendezVous_Horaire_NonDisponible", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_Immatriculation {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_Immatriculation", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_MarqueModele {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_MarqueModele", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_MarqueDuPneu {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_MarqueDuPneu", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_DateDeMiseEnCirculation {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_DateDeMiseEnCirculation", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_KilométrageActuel {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_KilométrageActuel", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_Contact_Commentaires {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_Contact_Commentaires", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_ConfirmerLeRendezVous {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_ConfirmerLeRendezVous", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_VosCoordonnees {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_VosCoordonnees", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_ComplementInformations {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_ComplementInformations", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_ConfirmationRendezVousTitle {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_ConfirmationRendezVousTitle", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_ConfirmationRendezVousEmail {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_ConfirmationRendezVousEmail", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Prestation_ConfirmationRendezVousMonCompte {
            get {
                return ResourceManager.GetString("PriseRendezVous_Prestation_ConfirmationRendezVousMonCompte", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_Title {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_Title", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_Header_Title {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_Header_Title", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_Header_Description_MonCompte {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_Header_Description_MonCompte", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_PrendreUnAutreRdv {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_PrendreUnAutreRdv", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_AjouterCalendrier {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_AjouterCalendrier", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_RendezVous_VoirMonRdv {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_RendezVous_VoirMonRdv", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_Mes_RendezVous_Titre_A_Venir {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_Mes_RendezVous_Titre_A_Venir", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_Mes_RendezVous_Titre_Past {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_Mes_RendezVous_Titre_Past", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_Mes_RendezVous_Titre {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_Mes_RendezVous_Titre", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_Mes_RendezVous_Header_Titre_Part1 {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_Mes_RendezVous_Header_Titre_Part1", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Confirmation_Mes_RendezVous_Header_Titre_Part2 {
            get {
                return ResourceManager.GetString("PriseRendezVous_Confirmation_Mes_RendezVous_Header_Titre_Part2", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_AjouterCalendrier {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_AjouterCalendrier", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_Annuler_Rdv {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_Annuler_Rdv", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_Confirmation_Annuler_Rdv {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_Confirmation_Annuler_Rdv", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_Confirmation_Supprimer_Rdv {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_Confirmation_Supprimer_Rdv", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_Share_Title {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_Share_Title", resourceCulture);
            }
        }
        
        public static string PriseRendezVous_Mes_RendezVous_Share_Content_RendezVous {
            get {
                return ResourceManager.GetString("PriseRendezVous_Mes_RendezVous_Share_Content_RendezVous", resourceCulture);
            }
        }
        
        public static string Calendar_PermissionRefused_Titre {
            get {
                return ResourceManager.GetString("Calendar_PermissionRefused_Titre", resourceCulture);
            }
        }
        
        public static string Calendar_PermissionRefused_Description {
            get {
                return ResourceManager.GetString("Calendar_PermissionRefused_Description", resourceCulture);
            }
        }
        
        public static string Commun_Erreur_InattendueTitre {
            get {
                return ResourceManager.GetString("Commun_Erreur_InattendueTitre", resourceCulture);
            }
        }
        
        public static string DetailCommande_Calendar_Erreur {
            get {
                return ResourceManager.GetString("DetailCommande_Calendar_Erreur", resourceCulture);
            }
        }
        
        public static string Calendar_NotFound_Erreur {
            get {
                return ResourceManager.GetString("Calendar_NotFound_Erreur", resourceCulture);
            }
        }
        
        public static string Technical_Server_Error {
            get {
                return ResourceManager.GetString("Technical_Server_Error", resourceCulture);
            }
        }
        
        public static string Technical_Server_Error_Post {
            get {
                return ResourceManager.GetString("Technical_Server_Error_Post", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Titre_Past {
            get {
                return ResourceManager.GetString("Mes_SAV_Titre_Past", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Titre_Ongoing {
            get {
                return ResourceManager.GetString("Mes_SAV_Titre_Ongoing", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Detail_Titre {
            get {
                return ResourceManager.GetString("Mes_SAV_Detail_Titre", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Closed_Detail_Titre {
            get {
                return ResourceManager.GetString("Mes_SAV_Closed_Detail_Titre", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Case_Number_Text {
            get {
                return ResourceManager.GetString("Mes_SAV_Case_Number_Text", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Case_Magasin_Text {
            get {
                return ResourceManager.GetString("Mes_SAV_Case_Magasin_Text", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Case_Site_Text {
            get {
                return ResourceManager.GetString("Mes_SAV_Case_Site_Text", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Sous_Garantie {
            get {
                return ResourceManager.GetString("Mes_SAV_Sous_Garantie", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Hors_Garantie {
            get {
                return ResourceManager.GetString("Mes_SAV_Hors_Garantie", resourceCulture);
            }
        }
        
        public static string Mes_SAV_AVenir {
            get {
                return ResourceManager.GetString("Mes_SAV_AVenir", resourceCulture);
            }
        }
        
        public static string Mes_SAV_Carte_Card {
            get {
                return ResourceManager.GetString("Mes_SAV_Carte_Card", resourceCulture);
            }
        }
        
        public static string Avantages_Historique_SousTitreVue {
            get {
                return ResourceManager.GetString("Avantages_Historique_SousTitreVue", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonActiver {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonActiver", resourceCulture);
            }
        }
        
        public static string Avantages_OnBoarding_BonNonActiver {
            get {
                return ResourceManager.GetString("Avantages_OnBoarding_BonNonActiver", resourceCulture);
            }
        }
        
        public static string Budget_Aide_DescriptionUn {
            get {
                return ResourceManager.GetString("Budget_Aide_DescriptionUn", resourceCulture);
            }
        }
        
        public static string Budget_Aide_SousTitre {
            get {
                return ResourceManager.GetString("Budget_Aide_SousTitre", resourceCulture);
            }
        }
        
        public static string Budget_Aide_Titre {
            get {
                return ResourceManager.GetString("Budget_Aide_Titre", resourceCulture);
            }
        }
        
        public static string Budget_Filtres_Titre {
            get {
                return ResourceManager.GetString("Budget_Filtres_Titre", resourceCulture);
            }
        }
        
        public static string Budget_Principale_AucuneDonnee {
            get {
                return ResourceManager.GetString("Budget_Principale_AucuneDonnee", resourceCulture);
            }
        }
        
        public static string Budget_Principale_Titre {
            get {
                return ResourceManager.GetString("Budget_Principale_Titre", resourceCulture);
            }
        }
        
        public static string Budget_Principale_Tuto {
            get {
                return ResourceManager.GetString("Budget_Principale_Tuto", resourceCulture);
            }
        }
        
        public static string CarteCadeau_Cellule_MasquerrNumero {
            get {
                return ResourceManager.GetString("CarteCadeau_Cellule_MasquerrNumero", resourceCulture);
            }
        }
        
        public static string CodeSecret_Modifier_Title {
            get {
                return ResourceManager.GetString("CodeSecret_Modifier_Title", resourceCulture);
            }
        }
        
        public static string Compte_BonAchat_CGUTitre {
            get {
                return ResourceManager.GetString("Compte_BonAchat_CGUTitre", resourceCulture);
            }
        }
        
        public static string Compte_BonAchat_Consultation {
            get {
                return ResourceManager.GetString("Compte_BonAchat_Consultation", resourceCulture);
            }
        }
        
        public static string Compte_BonAchat_Description {
            get {
                return ResourceManager.GetString("Compte_BonAchat_Description", resourceCulture);
            }
        }
        
        public static string Compte_BonAchat_Reduction {
            get {
                return ResourceManager.GetString("Compte_BonAchat_Reduction", resourceCulture);
            }
        }
        
        public static string Compte_BonAchat_VoirPlus {
            get {
                return ResourceManager.GetString("Compte_BonAchat_VoirPlus", resourceCulture);
            }
        }
        
        public static string Compte_DetailBonAchat_TitreVue {
            get {
                return ResourceManager.GetString("Compte_DetailBonAchat_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_EnregistrementCarte_ValidationCarte {
            get {
                return ResourceManager.GetString("Compte_EnregistrementCarte_ValidationCarte", resourceCulture);
            }
        }
        
        public static string Compte_Enregistrement_Creation {
            get {
                return ResourceManager.GetString("Compte_Enregistrement_Creation", resourceCulture);
            }
        }
        
        public static string Compte_Highlight_DescriptionAvecCarte {
            get {
                return ResourceManager.GetString("Compte_Highlight_DescriptionAvecCarte", resourceCulture);
            }
        }
        
        public static string Compte_Highlight_TitreAvecCarte {
            get {
                return ResourceManager.GetString("Compte_Highlight_TitreAvecCarte", resourceCulture);
            }
        }
        
        public static string Compte_ListeBonAchat_TitreVue {
            get {
                return ResourceManager.GetString("Compte_ListeBonAchat_TitreVue", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Bonjour {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Bonjour", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_CarteCadeau {
            get {
                return ResourceManager.GetString("Compte_MonCompte_CarteCadeau", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Decagnotage {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Decagnotage", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_Solde {
            get {
                return ResourceManager.GetString("Compte_MonCompte_Solde", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_TicketEtFacture {
            get {
                return ResourceManager.GetString("Compte_MonCompte_TicketEtFacture", resourceCulture);
            }
        }
        
        public static string Compte_MonCompte_TitreBudget {
            get {
                return ResourceManager.GetString("Compte_MonCompte_TitreBudget", resourceCulture);
            }
        }
        
        public static string Compte_NoFid_Connexion {
            get {
                return ResourceManager.GetString("Compte_NoFid_Connexion", resourceCulture);
            }
        }
        
        public static string Compte_NoFid_Description {
            get {
                return ResourceManager.GetString("Compte_NoFid_Description", resourceCulture);
            }
        }
        
        public static string Coupon_Bandeau_PasFid {
            get {
                return ResourceManager.GetString("Coupon_Bandeau_PasFid", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_Ajouter {
            get {
                return ResourceManager.GetString("Coupon_Cellule_Ajouter", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_AjouterMemo {
            get {
                return ResourceManager.GetString("Coupon_Cellule_AjouterMemo", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_Succes {
            get {
                return ResourceManager.GetString("Coupon_Cellule_Succes", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_Verifier {
            get {
                return ResourceManager.GetString("Coupon_Cellule_Verifier", resourceCulture);
            }
        }
        
        public static string Coupon_Cellule_VoirBon {
            get {
                return ResourceManager.GetString("Coupon_Cellule_VoirBon", resourceCulture);
            }
        }
        
        public static string Coupon_DejaSurCarte_DescriptionPopUp {
            get {
                return ResourceManager.GetString("Coupon_DejaSurCarte_DescriptionPopUp", resourceCulture);
            }
        }
        
        public static string Coupon_DejaSurCarte_TitrePopUp {
            get {
                return ResourceManager.GetString("Coupon_DejaSurCarte_TitrePopUp", resourceCulture);
            }
        }
        
        public static string Coupon_Detail_AfficherMultipleEan {
            get {
                return ResourceManager.GetString("Coupon_Detail_AfficherMultipleEan", resourceCulture);
            }
        }
        
        public static string Coupon_Detail_AjoutSucces {
            get {
                return ResourceManager.GetString("Coupon_Detail_AjoutSucces", resourceCulture);
            }
        }
        
        public static string Coupon_Detail_Verifier {
            get {
                return ResourceManager.GetString("Coupon_Detail_Verifier", resourceCulture);
            }
        }
        
        public static string Coupon_Detail_VoirListeMemo {
            get {
                return ResourceManager.GetString("Coupon_Detail_VoirListeMemo", resourceCulture);
            }
        }
        
        public static string Coupon_OngletAjout_PasCouponLigne1 {
            get {
                return ResourceManager.GetString("Coupon_OngletAjout_PasCouponLigne1", resourceCulture);
            }
        }
        
        public static string Coupon_OngletAjout_PasCouponLigne2 {
            get {
                return ResourceManager.GetString("Coupon_OngletAjout_PasCouponLigne2", resourceCulture);
            }
        }
        
        public static string Coupon_OngletCarte_PasCouponLigne1 {
            get {
                return ResourceManager.GetString("Coupon_OngletCarte_PasCouponLigne1", resourceCulture);
            }
        }
        
        public static string Coupon_OngletCarte_PasCouponLigne2 {
            get {
                return ResourceManager.GetString("Coupon_OngletCarte_PasCouponLigne2", resourceCulture);
            }
        }
        
        public static string Coupon_SectionExclusif_Titre {
            get {
                return ResourceManager.GetString("Coupon_SectionExclusif_Titre", resourceCulture);
            }
        }
        
        public static string Coupon_SectionFenmelin_Titre {
            get {
                return ResourceManager.GetString("Coupon_SectionFenmelin_Titre", resourceCulture);
            }
        }
        
        public static string Coupon_SectionPersonaliser_Titre {
            get {
                return ResourceManager.GetString("Coupon_SectionPersonaliser_Titre", resourceCulture);
            }
        }
        
        public static string Coupon_Tuto_Bouton {
            get {
                return ResourceManager.GetString("Coupon_Tuto_Bouton", resourceCulture);
            }
        }
        
        public static string Coupon_Tuto_Description {
            get {
                return ResourceManager.GetString("Coupon_Tuto_Description", resourceCulture);
            }
        }
        
        public static string Coupon_Tuto_Titre {
            get {
                return ResourceManager.GetString("Coupon_Tuto_Titre", resourceCulture);
            }
        }
        
        public static string FastPass_General_TitreVue {
            get {
                return ResourceManager.GetString("FastPass_General_TitreVue", resourceCulture);
            }
        }
        
        public static string Home_CGU_Titre {
            get {
                return ResourceManager.GetString("Home_CGU_Titre", resourceCulture);
            }
        }
        
        public static string Home_File_Button {
            get {
                return ResourceManager.GetString("Home_File_Button", resourceCulture);
            }
        }
        
        public static string Home_Horaire_FermeA {
            get {
                return ResourceManager.GetString("Home_Horaire_FermeA", resourceCulture);
            }
        }
        
        public static string Home_Horaire_OuvreA {
            get {
                return ResourceManager.GetString("Home_Horaire_OuvreA", resourceCulture);
            }
        }
        
        public static string Home_TuileUtilisateur_Bonjour {
            get {
                return ResourceManager.GetString("Home_TuileUtilisateur_Bonjour", resourceCulture);
            }
        }
        
        public static string Home_Tuile_CGU {
            get {
                return ResourceManager.GetString("Home_Tuile_CGU", resourceCulture);
            }
        }
        
        public static string Home_Tuile_MaSelection {
            get {
                return ResourceManager.GetString("Home_Tuile_MaSelection", resourceCulture);
            }
        }
        
        public static string Home_Tuile_Rayons {
            get {
                return ResourceManager.GetString("Home_Tuile_Rayons", resourceCulture);
            }
        }
        
        public static string Home_Tuile_SansCarteDescription {
            get {
                return ResourceManager.GetString("Home_Tuile_SansCarteDescription", resourceCulture);
            }
        }
        
        public static string Jeux_EmptyMode_Actuellement {
            get {
                return ResourceManager.GetString("Jeux_EmptyMode_Actuellement", resourceCulture);
            }
        }
        
        public static string Jeux_EmptyMode_EnCours {
            get {
                return ResourceManager.GetString("Jeux_EmptyMode_EnCours", resourceCulture);
            }
        }
        
        public static string Jeux_EmptyMode_PasDeJeu {
            get {
                return ResourceManager.GetString("Jeux_EmptyMode_PasDeJeu", resourceCulture);
            }
        }
        
        public static string Legal_UtilisateurActif_Moyenne {
            get {
                return ResourceManager.GetString("Legal_UtilisateurActif_Moyenne", resourceCulture);
            }
        }
        
        public static string Lien_General_TitreListe {
            get {
                return ResourceManager.GetString("Lien_General_TitreListe", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_Applications {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_Applications", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_MagasinSpecialisesTitre {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_MagasinSpecialisesTitre", resourceCulture);
            }
        }
        
        public static string Magasin_MonMagasin_SiteTitre {
            get {
                return ResourceManager.GetString("Magasin_MonMagasin_SiteTitre", resourceCulture);
            }
        }
        
        public static string MesCommunications_Incitation_MesBons {
            get {
                return ResourceManager.GetString("MesCommunications_Incitation_MesBons", resourceCulture);
            }
        }
        
        public static string MesCommunications_TicketDemat_Text1 {
            get {
                return ResourceManager.GetString("MesCommunications_TicketDemat_Text1", resourceCulture);
            }
        }
        
        public static string MesCommunications_TicketDemat_Text2 {
            get {
                return ResourceManager.GetString("MesCommunications_TicketDemat_Text2", resourceCulture);
            }
        }
        
        public static string MesCommunications_TicketDemat_Titre {
            get {
                return ResourceManager.GetString("MesCommunications_TicketDemat_Titre", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_Deconnection {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_Deconnection", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_Description {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_Description", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_DescriptionDerniereChance {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_DescriptionDerniereChance", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_Email {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_Email", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_EmailObligatoire {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_EmailObligatoire", resourceCulture);
            }
        }
        
        public static string PCE_AccueilPopin_PlusTard {
            get {
                return ResourceManager.GetString("PCE_AccueilPopin_PlusTard", resourceCulture);
            }
        }
        
        public static string PCE_Accueil_TexteIncitation {
            get {
                return ResourceManager.GetString("PCE_Accueil_TexteIncitation", resourceCulture);
            }
        }
        
        public static string PCE_Accueil_TexteUltimatum {
            get {
                return ResourceManager.GetString("PCE_Accueil_TexteUltimatum", resourceCulture);
            }
        }
        
        public static string PCE_Accueil_TexteUltimatumUnJour {
            get {
                return ResourceManager.GetString("PCE_Accueil_TexteUltimatumUnJour", resourceCulture);
            }
        }
        
        public static string PCE_Communication_EmailEtApp {
            get {
                return ResourceManager.GetString("PCE_Communication_EmailEtApp", resourceCulture);
            }
        }
        
        public static string PCE_IncitationSaisieMail_Titre {
            get {
                return ResourceManager.GetString("PCE_IncitationSaisieMail_Titre", resourceCulture);
            }
        }
        
        public static string PCE_Preference_Valider {
            get {
                return ResourceManager.GetString("PCE_Preference_Valider", resourceCulture);
            }
        }
        
        public static string Plus_Acces_Billetterie {
            get {
                return ResourceManager.GetString("Plus_Acces_Billetterie", resourceCulture);
            }
        }
        
        public static string Plus_Acces_Jeux {
            get {
                return ResourceManager.GetString("Plus_Acces_Jeux", resourceCulture);
            }
        }
        
        public static string Plus_Acces_MaCarte {
            get {
                return ResourceManager.GetString("Plus_Acces_MaCarte", resourceCulture);
            }
        }
        
        public static string Plus_Acces_Reglages {
            get {
                return ResourceManager.GetString("Plus_Acces_Reglages", resourceCulture);
            }
        }
        
        public static string Promotion_Univers_TitreVue {
            get {
                return ResourceManager.GetString("Promotion_Univers_TitreVue", resourceCulture);
            }
        }
        
        public static string Prospectus_Liste_PasProspectus {
            get {
                return ResourceManager.GetString("Prospectus_Liste_PasProspectus", resourceCulture);
            }
        }
        
        public static string Rayon_Bandeau_VenteDistance {
            get {
                return ResourceManager.GetString("Rayon_Bandeau_VenteDistance", resourceCulture);
            }
        }
        
        public static string Reglages_Article5_Titre {
            get {
                return ResourceManager.GetString("Reglages_Article5_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_CarteTormelia_ModifierCodeSecret {
            get {
                return ResourceManager.GetString("Reglages_CarteTormelia_ModifierCodeSecret", resourceCulture);
            }
        }
        
        public static string Reglages_CarteTormelia_Supprimer {
            get {
                return ResourceManager.GetString("Reglages_CarteTormelia_Supprimer", resourceCulture);
            }
        }
        
        public static string Reglages_CarteTormelia_Supprimer_SousTitre {
            get {
                return ResourceManager.GetString("Reglages_CarteTormelia_Supprimer_SousTitre", resourceCulture);
            }
        }
        
        public static string Reglages_CarteTormelia_Titre {
            get {
                return ResourceManager.GetString("Reglages_CarteTormelia_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_Dev_EnvoyerToken {
            get {
                return ResourceManager.GetString("Reglages_Dev_EnvoyerToken", resourceCulture);
            }
        }
        
        public static string Reglages_Dev_Titre {
            get {
                return ResourceManager.GetString("Reglages_Dev_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_Dev_ViderCache {
            get {
                return ResourceManager.GetString("Reglages_Dev_ViderCache", resourceCulture);
            }
        }
        
        public static string Reglages_General_TitreVue {
            get {
                return ResourceManager.GetString("Reglages_General_TitreVue", resourceCulture);
            }
        }
        
        public static string Reglages_Notification_Titre {
            get {
                return ResourceManager.GetString("Reglages_Notification_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_Notification_system {
            get {
                return ResourceManager.GetString("Reglages_Notification_system", resourceCulture);
            }
        }
        
        public static string Reglages_PopUp_SupprimerAnnuler {
            get {
                return ResourceManager.GetString("Reglages_PopUp_SupprimerAnnuler", resourceCulture);
            }
        }
        
        public static string Reglages_PopUp_SupprimerDescription {
            get {
                return ResourceManager.GetString("Reglages_PopUp_SupprimerDescription", resourceCulture);
            }
        }
        
        public static string Reglages_PopUp_SupprimerOui {
            get {
                return ResourceManager.GetString("Reglages_PopUp_SupprimerOui", resourceCulture);
            }
        }
        
        public static string Reglages_PopUp_SupprimerTitre {
            get {
                return ResourceManager.GetString("Reglages_PopUp_SupprimerTitre", resourceCulture);
            }
        }
        
        public static string Reglages_RGPD_Notification {
            get {
                return ResourceManager.GetString("Reglages_RGPD_Notification", resourceCulture);
            }
        }
        
        public static string Reglages_RGPD_Position {
            get {
                return ResourceManager.GetString("Reglages_RGPD_Position", resourceCulture);
            }
        }
        
        public static string Reglages_RGPD_Titre {
            get {
                return ResourceManager.GetString("Reglages_RGPD_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_Support_CGU {
            get {
                return ResourceManager.GetString("Reglages_Support_CGU", resourceCulture);
            }
        }
        
        public static string Reglages_Support_Titre {
            get {
                return ResourceManager.GetString("Reglages_Support_Titre", resourceCulture);
            }
        }
        
        public static string Reglages_Support_Tuto {
            get {
                return ResourceManager.GetString("Reglages_Support_Tuto", resourceCulture);
            }
        }
        
        public static string Reglages_Veille_Desactiver {
            get {
                return ResourceManager.GetString("Reglages_Veille_Desactiver", resourceCulture);
            }
        }
        
        public static string Reglages_Veille_Titre {
            get {
                return ResourceManager.GetString("Reglages_Veille_Titre", resourceCulture);
            }
        }
        
        public static string Ticket_ListeTicket_AffichageTitreConcept {
            get {
                return ResourceManager.GetString("Ticket_ListeTicket_AffichageTitreConcept", resourceCulture);
            }
        }
        
        public static string Ticket_ListeTicket_AffichageTitreDate {
            get {
                return ResourceManager.GetString("Ticket_ListeTicket_AffichageTitreDate", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_NavigationErreurPasInternet {
            get {
                return ResourceManager.GetString("Ticket_Liste_NavigationErreurPasInternet", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_NavigationErreurTitre {
            get {
                return ResourceManager.GetString("Ticket_Liste_NavigationErreurTitre", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_OpterTicketDemat {
            get {
                return ResourceManager.GetString("Ticket_Liste_OpterTicketDemat", resourceCulture);
            }
        }
        
        public static string Ticket_Liste_PasInternetDuplicata {
            get {
                return ResourceManager.GetString("Ticket_Liste_PasInternetDuplicata", resourceCulture);
            }
        }
        
        public static string Tuto_Bouton_Passer {
            get {
                return ResourceManager.GetString("Tuto_Bouton_Passer", resourceCulture);
            }
        }
        
        public static string Tuto_MesBons_TitreVue {
            get {
                return ResourceManager.GetString("Tuto_MesBons_TitreVue", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_Bonjour {
            get {
                return ResourceManager.GetString("Tuto_Presentation_Bonjour", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_Choisir {
            get {
                return ResourceManager.GetString("Tuto_Presentation_Choisir", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionChoixReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionChoixReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionMarche {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionMarche", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionMemo {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionMemo", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionProspectus {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionProspectus", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_DescriptionSolde {
            get {
                return ResourceManager.GetString("Tuto_Presentation_DescriptionSolde", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_PiedChoixReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_PiedChoixReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_SousDescriptionChoixReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_SousDescriptionChoixReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_SousDescriptionMemo {
            get {
                return ResourceManager.GetString("Tuto_Presentation_SousDescriptionMemo", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_SousDescriptionProspectus {
            get {
                return ResourceManager.GetString("Tuto_Presentation_SousDescriptionProspectus", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_SousDescriptionReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_SousDescriptionReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_SousDescriptionSolde {
            get {
                return ResourceManager.GetString("Tuto_Presentation_SousDescriptionSolde", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreChoixReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreChoixReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreMarche {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreMarche", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreMemo {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreMemo", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreProspectus {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreProspectus", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreReduction {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreReduction", resourceCulture);
            }
        }
        
        public static string Tuto_Presentation_TitreSolde {
            get {
                return ResourceManager.GetString("Tuto_Presentation_TitreSolde", resourceCulture);
            }
        }
    }
}
