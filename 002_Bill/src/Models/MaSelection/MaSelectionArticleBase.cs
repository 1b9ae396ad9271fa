/*
 * Holds the JSON fields shared by promotion and ArticlePhare articles, plus UI-only members kept
 * out of JSON: derived labels, commands set from inside the assembly, and a memo flag that raises
 * PropertyChanged. Grouping code reads LibelleGroupCle and the subclass fields to place each
 * article in a Group and a sub-group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Bill.Core;
using Bill.Core.Commands;
using Bill.Utils;
using Bill.Business.Utils.Extensions;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Bill.Business.Models.MaSelection
{
    public class MaSelectionArticleBase : INotifyPropertyChanged
    {
        [JsonProperty("EAN")]
        public string Ean { get; set; }

        [JsonProperty("DESIGNATION")]
        public string Designation { get; set; }

        [JsonProperty("PRIX_NUMERIQUE")]
        public decimal Prix { get; set; }

        [JsonProperty("LST_STICKERS")]
        public List<string> Stickers { get; set; }

        [JsonProperty("URL_PHOTO")]
        public string UrlPhoto { get; set; }

        /// <summary>
        /// Null when the JSON omits it; PriceLabelPerUnit then prints nothing before the slash,
        /// e.g. " / kg".
        /// </summary>
        [JsonProperty("PRIX_UNITE_MESURE")]
        public decimal? PrixUniteMesure { get; set; }

        /// <summary>
        /// The unit the unit price is given for (kg, l ...); none: no unit price is shown.
        /// </summary>
        [JsonProperty("LIBELLE_UNITE_MESURE")]
        public string LabelPerUnit { get; set; }

        /// <summary>
        /// The unit price as the product sheet shows it, e.g. "2,50 € / kg".
        /// </summary>
        [JsonIgnore]
        public string PriceLabelPerUnit => $"{PrixUniteMesure?.PriceInDecimal("€")} / {LabelPerUnit}";

        /// <summary>
        /// First sticker only, or an empty string when the list is null or empty.
        /// </summary>
        [JsonIgnore]
        public string UrlSticker => this.Stickers != null && this.Stickers.Count > 0 ? this.Stickers[0] : string.Empty;

        /// <summary>
        /// Not read from JSON here and null until other code sets it; ArticlePromo hides it with
        /// its own JSON-bound property.
        /// </summary>
        [JsonIgnore]
        public string LibelleGroupCle { get; set; }

        /// <summary>
        /// Setters are internal, so only code in this assembly attaches the commands.
        /// </summary>
        [JsonIgnore]
        public Command<MaSelectionArticleBase> GoToArticleCommand { get; internal set; }

        [JsonIgnore]
        public CommandAsync<MaSelectionArticleBase> AddArticleToMemoCommand { get; internal set; }

        bool _addedToMemo;
        [JsonIgnore]
        public bool AddedToMemo
        {
            get => _addedToMemo;
            // Notifies only on a real change, so setting the same value twice raises one event.
            set
            {
                if (_addedToMemo != value)
                {
                    _addedToMemo = value;
                    this.OnPropertyChanged(nameof(AddedToMemo));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so outside code can raise notices; the other properties have plain setters and
        /// notify nothing themselves.
        /// </summary>
        public void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
