namespace OneTrust.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TextResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OneTrust.Resources.TextResources", typeof(TextResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préférences de consentement.
        /// </summary>
        internal static string MonCompte_General_Preferences_Consentement {
            get {
                return ResourceManager.GetString("MonCompte_General_Preferences_Consentement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes consentements.
        /// </summary>
        internal static string MonCompte_General_MesConsentements {
            get {
                return ResourceManager.GetString("MonCompte_General_MesConsentements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Détail des cookies.
        /// </summary>
        internal static string Consentement_DetailCookies_Button {
            get {
                return ResourceManager.GetString("Consentement_DetailCookies_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Préférences de consentement.
        /// </summary>
        internal static string MesConsentements_Popup_Titre {
            get {
                return ResourceManager.GetString("MesConsentements_Popup_Titre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre demande a bien été validée.
        /// </summary>
        internal static string MesConsentements_Popup_Message {
            get {
                return ResourceManager.GetString("MesConsentements_Popup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes consentements.
        /// </summary>
        internal static string MesConsentements_BackPopup_Titre {
            get {
                return ResourceManager.GetString("MesConsentements_BackPopup_Titre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez soumettre votre demande avant de quitter la page..
        /// </summary>
        internal static string MesConsentements_BackPopup_Message {
            get {
                return ResourceManager.GetString("MesConsentements_BackPopup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Soumettre et quitter.
        /// </summary>
        internal static string MesConsentements_BackPopup_Save {
            get {
                return ResourceManager.GetString("MesConsentements_BackPopup_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indisponible.
        /// </summary>
        internal static string MesConsentements_ErrorPopup_Titre {
            get {
                return ResourceManager.GetString("MesConsentements_ErrorPopup_Titre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue, veuillez nous excuser pour la gêne occasionnée et réessayez ultérieurement.
        /// </summary>
        internal static string MesConsentements_ErrorPopup_Message {
            get {
                return ResourceManager.GetString("MesConsentements_ErrorPopup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catégorie de consentement.
        /// </summary>
        internal static string MesConsentements_TitreCategory_VoiceOver {
            get {
                return ResourceManager.GetString("MesConsentements_TitreCategory_VoiceOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accepté, vous ne pouvez pas changer cette option.
        /// </summary>
        internal static string MesConsentements_TitreCategoryAlwaysEnabled_VoiceOver {
            get {
                return ResourceManager.GetString("MesConsentements_TitreCategoryAlwaysEnabled_VoiceOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catégorie de consentement activée, appuyez deux fois pour la décocher.
        /// </summary>
        internal static string MesConsentements_CategoryEnabled_VoiceOver {
            get {
                return ResourceManager.GetString("MesConsentements_CategoryEnabled_VoiceOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catégorie de consentement non activée, appuyez deux fois pour la cocher.
        /// </summary>
        internal static string MesConsentements_CategoryDisabled_VoiceOver {
            get {
                return ResourceManager.GetString("MesConsentements_CategoryDisabled_VoiceOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer.
        /// </summary>
        internal static string Commun_Confirmation_Ok {
            get {
                return ResourceManager.GetString("Commun_Confirmation_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        internal static string Commun_Message_Ok {
            get {
                return ResourceManager.GetString("Commun_Message_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string Commun_Confirmation_Annuler {
            get {
                return ResourceManager.GetString("Commun_Confirmation_Annuler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appuyez deux fois pour revenir en arrière.
        /// </summary>
        internal static string Commun_Retour_VoiceOver {
            get {
                return ResourceManager.GetString("Commun_Retour_VoiceOver", resourceCulture);
            }
        }
    }
}
