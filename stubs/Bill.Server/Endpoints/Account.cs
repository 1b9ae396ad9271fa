// Stands in for the chain's backend: the loyalty account (log in and out, card creation, secret code, savings pot,
// personal data, opt-ins, features, card deletion).
using System.Globalization;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// MonCompte/*: the accounts of Data/accounts.json, changed in memory. The secret code never travels:
    /// the app sends NoFid, Date (yyyy-MM-ddTHH:mm:ss.fffZ) and Hash = base64(SHA-512(NoFid + code +
    /// yyyyMMddHHmmssfff)), which is checked against the account's CodeSecret. A refusal goes with HTTP 400,
    /// since the app reads success from the HTTP status (IsSuccessful) and the reason from CR.
    /// </summary>
    public class Account : IEndpointArea
    {
        /// <summary>Wrong card number or secret code.</summary>
        public const int WrongCodeCr = 10;
        /// <summary>Card blocked after too many wrong codes (CheckSecretFidelityCardViewModel.FidelityCardBlockedCode).</summary>
        public const int BlockedCardCr = 11;
        /// <summary>No e-mail known for the account: the app asks for one (PCEResponse.PCEEmailNotExistCR).</summary>
        public const int EmailNotExistCr = 50;
        /// <summary>The e-mail given is not valid (PCEResponse.PCEEmailInvalidCR).</summary>
        public const int EmailInvalidCr = 51;
        /// <summary>The app thinks a card is linked, the server knows none: the app logs out and asks again (HttpService.DESYNC_ACCOUNT_CODE).</summary>
        public const int DesyncCr = 60;
        /// <summary>The secret code refused at card creation (too easy to guess).</summary>
        public const int WeakCodeCr = 12;

        public const int MaxWrongCodes = 3;

        public void Register(Routes routes)
        {
            routes.Add("MonCompte/Connecter", Connecter);
            routes.Add("MonCompte/Deconnecter", Deconnecter);
            routes.Add("MonCompte/ClientExiste", ClientExiste);
            routes.Add("MonCompte/ValiderEmail", ValiderEmail);
            routes.Add("MonCompte/VerifierValiditeCodeFid", VerifierValiditeCodeFid);
            routes.Add("MonCompte/CreerCarteFid", CreerCarteFid);
            routes.Add("MonCompte/VerifierCodeFid", VerifierCodeFid);
            routes.Add("MonCompte/SoldesCarte", SoldesCarte);
            routes.Add("MonCompte/RecupererInformationsDecagnottage", RecupererInformationsDecagnottage);
            routes.Add("MonCompte/MesInformations", MesInformations);
            routes.Add("MonCompte/ModifierMesInformations", ModifierMesInformations);
            routes.Add("MonCompte/EnregistrerOptins", EnregistrerOptins);
            routes.Add("MonCompte/RecupererFonctionnalitesDisponibles", RecupererFonctionnalitesDisponibles);
            routes.Add("MonCompte/SupprimerCarteFid", SupprimerCarteFid);
        }

        /// <summary>
        /// LoginPayload: NoFid, Date, Hash and, when the app asked for it, Optins.Mail. Links the card to the
        /// device. An account without e-mail first gets CR 50 (the app shows the e-mail field), then CR 51
        /// for an invalid address. EligiblePrimeTelechargement is true on a new card's first log-in only.
        /// </summary>
        private static object Connecter(Call call)
        {
            var account = call.Backend.Account(call.Arg("NoFid"));
            var refusal = CheckSecret(account, call);
            if (refusal != null)
            {
                return refusal;
            }

            var infos = (JsonObject)account["InfosPerso"];
            if (string.IsNullOrWhiteSpace((string)infos?["Email"]))
            {
                var email = (string)(call.Body["Optins"] as JsonObject)?["Mail"];
                if (string.IsNullOrWhiteSpace(email))
                {
                    return Refusal.Of(EmailNotExistCr, "Renseignez votre adresse e-mail pour associer votre carte.");
                }
                if (!IsEmail(email))
                {
                    return Refusal.Of(EmailInvalidCr, "L'adresse e-mail saisie n'est pas valide.");
                }
                SetEmail(account, email);
            }

            call.Session.CardNumber = (string)account["NoCarte"];
            var firstLogin = (bool?)account["EligiblePrimeTelechargement"] ?? false;
            account["EligiblePrimeTelechargement"] = false;
            return Envelope.Ok(new JsonObject { ["EligiblePrimeTelechargement"] = firstLogin });
        }

        private static object Deconnecter(Call call)
        {
            call.Session.CardNumber = null;
            return Envelope.Ok();
        }

        /// <summary>CheckClientExistencyPayload (Nom, Prenom, DateNaissance, PaysCode) -> ClientExiste.</summary>
        private static object ClientExiste(Call call)
        {
            var lastName = call.Arg("Nom");
            var firstName = call.Arg("Prenom");
            var birthDate = Day(call.Arg("DateNaissance"));
            var country = call.Arg("PaysCode");
            var exists = call.Backend.Accounts.OfType<JsonObject>().Select(a => a["InfosPerso"] as JsonObject).Any(infos => infos != null
                && Same((string)infos["Nom"], lastName)
                && Same((string)infos["Prenom"], firstName)
                && Day((string)infos["DateNaissance"]) == birthDate
                && (country == null || Same((string)infos["PaysCode"], country)));
            return Envelope.Ok(new JsonObject { ["ClientExiste"] = exists });
        }

        /// <summary>
        /// VerifyEmailPayload {Email}: CR 51 for a malformed address, CR 50 for an address whose domain
        /// cannot receive mail (the reserved .invalid and .test domains stand for those here).
        /// </summary>
        private static object ValiderEmail(Call call)
        {
            var email = call.Arg("Email");
            if (!IsEmail(email))
            {
                return Refusal.Of(EmailInvalidCr, "L'adresse e-mail saisie n'est pas valide.");
            }
            var domain = email.Substring(email.LastIndexOf('@') + 1).TrimEnd('.');
            if (domain.EndsWith(".invalid", StringComparison.OrdinalIgnoreCase) || domain.EndsWith(".test", StringComparison.OrdinalIgnoreCase))
            {
                return Refusal.Of(EmailNotExistCr, "Cette adresse e-mail n'existe pas.");
            }
            return Envelope.Ok();
        }

        /// <summary>
        /// CreationCardPayload with CodeSecret: four digits, not all the same, not a run (1234, 9876), not the
        /// year of birth.
        /// </summary>
        private static object VerifierValiditeCodeFid(Call call)
        {
            var reason = WeakCode(call.Arg("CodeSecret"), call.Arg("DateNaissance"));
            return reason == null ? Envelope.Ok() : Refusal.Of(WeakCodeCr, reason);
        }

        /// <summary>
        /// CreationCardPayload -> NoCarteFid: a new account (EAN-13 card number, empty savings pot, the
        /// opt-ins chosen), to be linked afterwards with MonCompte/Connecter.
        /// </summary>
        private static object CreerCarteFid(Call call)
        {
            var code = call.Arg("CodeSecret");
            var reason = WeakCode(code, call.Arg("DateNaissance"));
            if (reason != null)
            {
                return Refusal.Of(WeakCodeCr, reason);
            }
            if (string.IsNullOrWhiteSpace(call.Arg("Nom")) || string.IsNullOrWhiteSpace(call.Arg("Prenom")) || !IsEmail(call.Arg("Email")))
            {
                return Refusal.Of(90, "Nom, prénom et adresse e-mail sont obligatoires.");
            }

            var accounts = call.Backend.Accounts;
            var cardNumber = NewCardNumber(accounts);
            var genderCode = call.Arg("CiviliteCode");
            var email = call.Arg("Email");
            var mobile = call.Arg("TelephonePortable");
            var account = new JsonObject
            {
                ["NoCarte"] = cardNumber,
                ["CodeSecret"] = code,
                ["EligiblePrimeTelechargement"] = true,
                ["InfosPerso"] = new JsonObject
                {
                    ["Civilite"] = GenderLabel(genderCode),
                    ["CiviliteCode"] = genderCode,
                    ["Prenom"] = call.Arg("Prenom"),
                    ["Nom"] = call.Arg("Nom"),
                    ["DateNaissance"] = call.Arg("DateNaissance"),
                    ["AdresseNumero"] = call.Arg("AdresseNumero"),
                    ["Adresse"] = call.Arg("Adresse"),
                    ["CodePostal"] = call.Arg("CodePostal"),
                    ["Ville"] = call.Arg("Ville"),
                    ["Pays"] = CountryLabel(call.Arg("PaysCode")),
                    ["PaysCode"] = call.Arg("PaysCode"),
                    ["Email"] = email,
                    ["TelephonePortable"] = mobile,
                    ["TelephoneFixe"] = call.Arg("TelephoneFixe")
                },
                ["SoldeFid"] = new JsonObject
                {
                    ["SoldeCarteFidelite"] = 0,
                    ["LabelSoldeCarteFidelite"] = "Solde de votre cagnotte",
                    ["LabelSoldeCarteFideliteHl"] = "Solde au dernier passage en caisse",
                    ["AfficherCompteurDePoints"] = false,
                    ["CompteurDePoints"] = new JsonArray(),
                    // The first entry (TypeAvantage 0) is the year's total the savings pot shows.
                    ["Generosite"] = new JsonArray(new JsonObject { ["Valeur"] = 0, ["TypeAvantage"] = 0, ["Date"] = DateTime.Today })
                },
                ["Optins"] = new JsonObject
                {
                    ["TelMobile"] = mobile,
                    ["Mail"] = email,
                    ["OptinSms"] = Bool(call, "OptInSms") ?? false,
                    ["OptinMail"] = Bool(call, "OptInMail") ?? false,
                    ["OptinProfilage"] = Bool(call, "OptInProfilage") ?? false
                },
                ["Decagnottages"] = new JsonArray(),
                ["Fonctionnalites"] = call.Backend.Data("accounts")["FonctionnalitesParDefaut"]?.DeepClone()
            };
            accounts.Add(account);
            return Envelope.Ok(new JsonObject { ["NoCarteFid"] = cardNumber });
        }

        /// <summary>FidelitySecretCheckPayload: CR 10 for a wrong code, CR 11 once the card is blocked.</summary>
        private static object VerifierCodeFid(Call call)
        {
            var account = call.Backend.Account(call.Arg("NoFid"));
            return CheckSecret(account, call) ?? Envelope.Ok();
        }

        /// <summary>FidelityInfo: the account's SoldeFid, flat in the envelope.</summary>
        private static object SoldesCarte(Call call)
        {
            return WithAccount(call, account => Envelope.Ok((JsonObject)account["SoldeFid"]));
        }

        /// <summary>DecagnottageHistoryResponse: Debits, each a period with its Mouvements (Date, Valeur as text).</summary>
        private static object RecupererInformationsDecagnottage(Call call)
        {
            return WithAccount(call, account => Envelope.Ok(new JsonObject { ["Debits"] = account["Decagnottages"]?.DeepClone() ?? new JsonArray() }));
        }

        /// <summary>The fields of AccountPersonalDataResponse, taken from the account's InfosPerso.</summary>
        private static readonly string[] PersonalDataFields =
        {
            "CiviliteCode", "Prenom", "Nom", "DateNaissance", "AdresseNumero", "Adresse", "AdresseComplement", "CodePostal",
            "Ville", "PaysCode", "Email", "TelephonePortable", "TelephoneFixe", "TypeHabitationCode"
        };

        /// <summary>AccountPersonalDataResponse: the account's InfosPerso, flat in the envelope.</summary>
        private static object MesInformations(Call call)
        {
            return WithAccount(call, account =>
            {
                var infos = (JsonObject)account["InfosPerso"];
                var data = new JsonObject();
                foreach (var field in PersonalDataFields.Where(infos.ContainsKey))
                {
                    data[field] = infos[field]?.DeepClone();
                }
                return Envelope.Ok(data);
            });
        }

        /// <summary>
        /// ModifyAccountPersonalDataPayload: the secret code check (NoFid, Date, Hash), then the fields sent
        /// (Email, TelephonePortable, TelephoneFixe, CiviliteCode, Adresse, AdresseComplement, CodePostal,
        /// Ville, PaysCode) replace the account's.
        /// </summary>
        private static object ModifierMesInformations(Call call)
        {
            return WithAccount(call, account =>
            {
                if (!string.Equals(call.Arg("NoFid"), (string)account["NoCarte"], StringComparison.Ordinal))
                {
                    return Refusal.Of(WrongCodeCr, "Ce numéro de carte n'est pas celui de votre compte.");
                }
                var refusal = CheckSecret(account, call);
                if (refusal != null)
                {
                    return refusal;
                }
                var email = call.Arg("Email");
                if (email != null && !IsEmail(email))
                {
                    return Refusal.Of(EmailInvalidCr, "L'adresse e-mail saisie n'est pas valide.");
                }

                var infos = (JsonObject)account["InfosPerso"];
                foreach (var field in new[] { "TelephonePortable", "TelephoneFixe", "CiviliteCode", "Adresse", "AdresseComplement", "CodePostal", "Ville", "PaysCode" })
                {
                    if (call.Body.ContainsKey(field))
                    {
                        infos[field] = call.Arg(field);
                    }
                }
                if (call.Body.ContainsKey("CiviliteCode"))
                {
                    infos["Civilite"] = GenderLabel(call.Arg("CiviliteCode"));
                }
                if (call.Body.ContainsKey("Adresse"))
                {
                    // The app shows the number and the street as one line and sends that line back as Adresse
                    // (ModifyAccountPersonalDataPayload has no number): a leading number is split off again.
                    var line = call.Arg("Adresse")?.Trim() ?? "";
                    var space = line.IndexOf(' ');
                    var numbered = space > 0 && char.IsDigit(line[0]);
                    infos["AdresseNumero"] = numbered ? line.Substring(0, space) : null;
                    infos["Adresse"] = numbered ? line.Substring(space + 1) : line;
                }
                if (call.Body.ContainsKey("PaysCode"))
                {
                    infos["Pays"] = CountryLabel(call.Arg("PaysCode"));
                }
                if (email != null)
                {
                    SetEmail(account, email);
                }
                if (call.Body.ContainsKey("TelephonePortable") && account["Optins"] is JsonObject optins)
                {
                    optins["TelMobile"] = call.Arg("TelephonePortable");
                }
                return Envelope.Ok();
            });
        }

        /// <summary>
        /// SetOptinPayload: OPTIN_SMS, OPTIN_MAIL, OPTIN_PROFILAGE and EMAIL (the camel-case names are read
        /// too); an opt-in left out keeps its value.
        /// </summary>
        private static object EnregistrerOptins(Call call)
        {
            return WithAccount(call, account =>
            {
                var optins = account["Optins"] as JsonObject;
                if (optins == null)
                {
                    optins = new JsonObject();
                    account["Optins"] = optins;
                }
                var email = call.Arg("EMAIL") ?? call.Arg("Email");
                if (email != null)
                {
                    if (!IsEmail(email))
                    {
                        return Refusal.Of(EmailInvalidCr, "L'adresse e-mail saisie n'est pas valide.");
                    }
                    SetEmail(account, email);
                }
                foreach (var (field, names) in new[]
                {
                    ("OptinSms", new[] { "OPTIN_SMS", "OptinSms" }),
                    ("OptinMail", new[] { "OPTIN_MAIL", "OptinMail" }),
                    ("OptinProfilage", new[] { "OPTIN_PROFILAGE", "OptinProfilage", "OptinCom" })
                })
                {
                    var value = names.Select(n => Bool(call, n)).FirstOrDefault(v => v != null);
                    if (value != null)
                    {
                        optins[field] = value.Value;
                    }
                }
                return Envelope.Ok();
            });
        }

        /// <summary>MonCompteFeaturesResponse: PriseRdv and SAV of the account's Fonctionnalites.</summary>
        private static object RecupererFonctionnalitesDisponibles(Call call)
        {
            return WithAccount(call, account =>
            {
                var features = account["Fonctionnalites"] as JsonObject ?? call.Backend.Data("accounts")["FonctionnalitesParDefaut"] as JsonObject;
                return Envelope.Ok(new JsonObject
                {
                    ["PriseRdv"] = (bool?)features?["PriseRdv"] ?? false,
                    ["SAV"] = (bool?)features?["SAV"] ?? false
                });
            });
        }

        /// <summary>Deletes the linked card's account and unlinks it from the device.</summary>
        private static object SupprimerCarteFid(Call call)
        {
            return WithAccount(call, account =>
            {
                call.Backend.Accounts.Remove(account);
                call.Session.CardNumber = null;
                return Envelope.Ok();
            });
        }

        /// <summary>
        /// Runs the handler with the account of the linked card. Without one: CR 60 when the app says it holds
        /// a card (Has-Fid: True, e.g. after the server lost its sessions), so that the app asks for the card
        /// again; else CR 91.
        /// </summary>
        public static object WithAccount(Call call, Func<JsonObject, object> handler)
        {
            var account = call.Account;
            if (account != null)
            {
                return handler(account);
            }
            return call.HasFid == true
                ? Envelope.Fail(DesyncCr, "Votre carte de fidélité n'est plus associée à cet appareil.")
                : Envelope.Fail(91, "Aucune carte de fidélité n'est associée à cet appareil.");
        }

        /// <summary>
        /// Null when the payload's Hash is the one of the account's code; else the refusal (and one more wrong
        /// code counted: the card is blocked at the third). A right code clears the count.
        /// </summary>
        private static object CheckSecret(JsonObject account, Call call)
        {
            if (account == null)
            {
                return Refusal.Of(WrongCodeCr, "Numéro de carte ou code secret incorrect.");
            }
            var wrongCodes = (int?)account["EchecsCode"] ?? 0;
            if (wrongCodes >= MaxWrongCodes)
            {
                return Refusal.Of(BlockedCardCr, "Votre carte est bloquée après trop de codes erronés. Adressez-vous à l'accueil de votre magasin.");
            }
            if (!HashMatches((string)account["NoCarte"], (string)account["CodeSecret"], call.Arg("Date"), call.Arg("Hash")))
            {
                wrongCodes++;
                account["EchecsCode"] = wrongCodes;
                return wrongCodes >= MaxWrongCodes
                    ? Refusal.Of(BlockedCardCr, "Votre carte est bloquée après trop de codes erronés. Adressez-vous à l'accueil de votre magasin.")
                    : Refusal.Of(WrongCodeCr, $"Code secret incorrect. Il vous reste {MaxWrongCodes - wrongCodes} essai(s).");
            }
            account["EchecsCode"] = 0;
            return null;
        }

        /// <summary>The app's FidelitySecretCheckPayload hash: base64(SHA-512(card + code + the date's 17 digits)).</summary>
        public static bool HashMatches(string cardNumber, string code, string date, string hash)
        {
            if (date == null || hash == null)
            {
                return false;
            }
            var digits = new string(date.Where(char.IsDigit).ToArray());
            var expected = Convert.ToBase64String(SHA512.HashData(Encoding.UTF8.GetBytes(cardNumber + code + digits)));
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(expected), Encoding.UTF8.GetBytes(hash));
        }

        private static string WeakCode(string code, string birthDate)
        {
            if (code == null || code.Length != 4 || !code.All(char.IsDigit))
            {
                return "Le code secret doit comporter 4 chiffres.";
            }
            if (code.Distinct().Count() == 1)
            {
                return "Pour votre sécurité, choisissez un code qui ne répète pas le même chiffre.";
            }
            var steps = Enumerable.Range(1, 3).Select(i => code[i] - code[i - 1]).Distinct().ToList();
            if (steps.Count == 1 && (steps[0] == 1 || steps[0] == -1))
            {
                return "Pour votre sécurité, choisissez un code qui ne soit pas une suite de chiffres.";
            }
            if (birthDate != null && DateTime.TryParse(birthDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out var birth)
                && code == birth.Year.ToString(CultureInfo.InvariantCulture))
            {
                return "Pour votre sécurité, choisissez un code différent de votre année de naissance.";
            }
            return null;
        }

        /// <summary>The next free EAN-13 card number of the 29 prefix (check digit computed).</summary>
        private static string NewCardNumber(JsonArray accounts)
        {
            var taken = accounts.OfType<JsonObject>().Select(a => (string)a["NoCarte"]).ToHashSet();
            for (long serial = 100; ; serial++)
            {
                var body = "290000" + serial.ToString("D6", CultureInfo.InvariantCulture);
                var sum = body.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
                var number = body + ((10 - sum % 10) % 10).ToString(CultureInfo.InvariantCulture);
                if (!taken.Contains(number))
                {
                    return number;
                }
            }
        }

        private static void SetEmail(JsonObject account, string email)
        {
            if (account["InfosPerso"] is JsonObject infos)
            {
                infos["Email"] = email;
            }
            if (account["Optins"] is JsonObject optins)
            {
                optins["Mail"] = email;
            }
        }

        public static bool IsEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email) || email.Contains(' '))
            {
                return false;
            }
            try
            {
                var address = new MailAddress(email);
                return address.Address == email && address.Host.Contains('.');
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>A JSON boolean of the body (or "true"/"false" of the query), or null when absent.</summary>
        public static bool? Bool(Call call, string name)
        {
            var text = call.Arg(name);
            return bool.TryParse(text, out var value) ? value : null;
        }

        private static bool Same(string a, string b)
        {
            return string.Compare(a?.Trim(), b?.Trim(), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
        }

        private static DateTime? Day(string text)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date.Date : null;
        }

        private static string GenderLabel(string code)
        {
            // The app's gender codes (ModifyPersonalDataViewModel.Genders).
            return code switch
            {
                "1" => "Madame",
                "2" => "Mademoiselle",
                "3" => "Monsieur",
                _ => code
            };
        }

        private static string CountryLabel(string code)
        {
            return code?.ToUpperInvariant() switch
            {
                "FR" => "France",
                "BE" => "Belgique",
                "CH" => "Suisse",
                "LU" => "Luxembourg",
                "MC" => "Monaco",
                _ => code
            };
        }
    }

    /// <summary>
    /// A refused request: the flat envelope with its CR and message, sent with HTTP 400 so that the app's
    /// IsSuccessful (read from the HTTP status) is false.
    /// </summary>
    public static class Refusal
    {
        private static readonly System.Text.Json.JsonSerializerOptions WriteOptions = new System.Text.Json.JsonSerializerOptions
        {
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static IResult Of(int cr, string message, string title = null)
        {
            var envelope = Envelope.Fail(cr, message, title);
            Console.WriteLine($"[bill-server] refused CR {cr}: {message}");
            return Results.Text(envelope.ToJsonString(WriteOptions), "application/json; charset=utf-8", Encoding.UTF8, StatusCodes.Status400BadRequest);
        }
    }
}
