/*
 * Describes a once-bought unlockable animal whose model is a downloadable asset named from its
 * numeric UniqueId. Apply unlocks it in the path, achievement and wallet services. GetAnimal and
 * DownloadAnimal both check the asset library through FileName before loading, while the localised
 * names are keyed on the product name instead.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;


namespace Purchasing
{
    public class AnimalProduct : UnlockableProduct
    {
        public int UniqueId { get; private set; }
        public int Rarity { get; private set; }
        public int Path { get; private set; }

        public AnimalProduct(string id, string name,
            Dictionary<Currency, int> prices,
            int uniqueId,
            int rarity,
            int path,
            Dictionary<UnlockCondition, int> unlockConditions)
        {
            this.id = id;
            this.name = name;
            this.prices = prices;
            this.displayStatus = ProductDisplayStatus.None;
            this.priceScale = 1f;
            this.saleEndDate = new DateTime();
            UniqueId = uniqueId;
            Rarity = rarity;
            Path = path;
            _unlockConditions = unlockConditions;
        }

        public override void Apply()
        {
            PathMediator.AddAvailableAnimal(UniqueId);
            AchievementTriggers.UnlockSpecialAnimal(UniqueId);
            // Uses the string product id, while the two calls above use UniqueId.
            ParseModule.WalletController.AddDurablePurchase(id);
        }


        public bool FilesDownloaded() {

            return ParseModule.AssetLibrary.AssetExists(FileName());
        }
        public GameObject GetAnimal() {
            // Returns null rather than loading when the asset is absent, so callers must check the
            // result.
            if ( !FilesDownloaded() ) {
                return null;
            }
            return ParseModule.AssetLibrary.Load<GameObject>(FileName());
        }

        /// <summary>
        /// objCallback receives the animal when the file already exists or after a download
        /// finishes; callback fires with no object when no download is required or one is already
        /// running. Either may be null.
        /// </summary>
        public void DownloadAnimal(Action<GameObject> objCallback, Action callback) {
            // Added on every call, even when the file is already present.
            ParseModule.AssetTrigger.ManualTriggers.Add(UniqueId.ToString());
            if ( FilesDownloaded() ) {
                if (objCallback != null) {
                    objCallback(GetAnimal() );
                }
            } else if ( !ParseModule.AssetLibrary.IsDownloadRequired() ) {
                if ( callback != null ) {
                    callback();
                }
            } else {
                if (ParseModule.AssetDownloader.isDownloading) {
                    if (callback != null) {
                        callback();
                    }
                    return;
                }
                // GetAnimal runs again after the download, so objCallback gets null if the file is
                // still missing.
                ParseModule.AssetLibrary.Download(() => {
                    if (objCallback != null) {
                        objCallback(GetAnimal() );
                    }
                });
            }
        }

        public string FileName() {

            // UniqueId 7 gives "Animal_7", the same name used for both the existence check and
            // loading.
            return string.Format("Animal_{0}", UniqueId);
        }

        public string AnimalName() {
            return ScriptLocalization.Get(string.Format("ANIMALNAME_{0}", name), false);
        }


        public string Animal() {
            return ScriptLocalization.Get(string.Format("ANIMAL_{0}", name), false);
        }
        public Sprite AnimalHead() {
            return ParseModule.AssetLibrary.Load<Sprite>(string.Format("animalhead_{0}", UniqueId));
        }
    }
}
