/*
 * Describes an unlockable puzzle pack identified by a numeric index, from which its asset names
 * and description key are built. Purchasing only records the id as a durable purchase. Level count
 * and size strings come from a lazily filled cache built by deserialising each puzzle text asset
 * of the pack. GetLevelSize instead loads one level asset on every call and falls back to a 0 by 0
 * size when it is missing or unreadable.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;


namespace Purchasing
{
    public class QuickPlayPackProduct : UnlockableProduct
    {
        public int PackIndex { get; private set; }
        public bool MoreComingSoon { get; private set; }

        /// <summary>
        /// Holds "WxH" strings, one per puzzle asset; an empty list means not yet filled.
        /// </summary>
        private List<string> _puzzleSizes = new List<string>();


        public QuickPlayPackProduct(string id, string name, int packIndex, 
            Dictionary<Currency, int> prices, 
            Dictionary<UnlockCondition, int> unlockConditions,
            bool moreComing)
        {
            this.id = id;
            this.name = name;
            this.prices = prices;
            this.displayStatus = ProductDisplayStatus.None;
            this.priceScale = 1f;
            this.saleEndDate = new DateTime();
            PackIndex = packIndex;
            _unlockConditions = unlockConditions;
            MoreComingSoon = moreComing;
        }

        public override string GetDisplayName()
        {
            return ScriptLocalization.Get(string.Format("QPPACKTITLE_{0}", name), false);
        }

        public override string GetDescription()
        {
            // Unlike the title, the description key uses PackIndex rather than name.
            return ScriptLocalization.Get(string.Format("QPPACKDESC_{0}", PackIndex), false);
        }

        public Sprite GetIcon()
        {
            return ParseModule.AssetLibrary.Load<Sprite>("QpIcon_" + PackIndex);
        }

        public Sprite GetSlide()
        {
            return ParseModule.AssetLibrary.Load<Sprite>("QpSlide_" + PackIndex);
        }
        public GameObject GetPackBackground() {
            return ParseModule.AssetLibrary.Load<GameObject>("QpBackground_" + PackIndex);
        }

        public override void Apply()
        {
            ParseModule.WalletController.AddDurablePurchase(id);
        }

        public int LevelAmount()
        {
            // A pack whose puzzle asset set is empty stays uncached, so the assets are loaded
            // again on every call.
            if (_puzzleSizes.Count == 0)
            {
                CachePuzzleInfo();
            }
            return _puzzleSizes.Count;
        }

        public List<string> LevelSizes()
        {
            if (_puzzleSizes.Count == 0)
            {
                CachePuzzleInfo();
            }
            // Returns the cached list itself, so a caller that modifies it changes the cache.
            return _puzzleSizes;
        }

        public IntVector2 GetLevelSize(int level)
        {
            // Pack 3, level 12 loads "level_F_3_12".
            TextAsset data =
                ParseModule.AssetLibrary.Load<TextAsset>(string.Format("level_F_{0}_{1}", PackIndex, level));
            if (data == null)
            {
                return new IntVector2(0, 0);
            }

            var puzzleData = FileIO.Deserialize<PuzzleData>(data.bytes, true);
            if (puzzleData == null)
            {
                return new IntVector2(0, 0);
            }

            return puzzleData.gridSize;
        }

        public bool UnlockedViaStars()
        {
            return GetStarUnlockCount() > 0;
        }

        /// <summary>
        /// Returns -1 when there is no StarsAdv condition; a stored value of 0 also counts as not
        /// star-unlocked in UnlockedViaStars.
        /// </summary>
        public int GetStarUnlockCount()
        {
            if (_unlockConditions == null ||
                !_unlockConditions.ContainsKey(UnlockCondition.StarsAdv))
            {
                return -1;
            }
            return _unlockConditions[UnlockCondition.StarsAdv];
        }

        private void CachePuzzleInfo()
        {
            if (_puzzleSizes.Count > 0)
            {
                return;
            }
            // Pads the index to two digits: pack 3 gives "QpPuzzles_03", pack 12 gives
            // "QpPuzzles_12".
            string assetName = "QpPuzzles_" + (PackIndex > 9 ? PackIndex + string.Empty : "0" + PackIndex);
            foreach (TextAsset ta in ParseModule.AssetLibrary.Load(assetName))
            {
                var puzzleData = FileIO.Deserialize<PuzzleData>(ta.bytes, true);
                // A 5 by 7 grid is stored as "5x7", in the order the library returns the assets.
                _puzzleSizes.Add(string.Format("{0}x{1}", puzzleData.gridSize.x, puzzleData.gridSize.y));
            }
        }

    }
}
