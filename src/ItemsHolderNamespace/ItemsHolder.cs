/*
 * Holds the shop's item catalogue as named sections of items and maps a flat uid, counted across
 * sections in list order, to a section and a position within it. When the shop opens, Initialize
 * numbers every item with its flat index, builds a progress array and passes it to
 * GetItemsProgress. GetItemsProgress tags section 0 items as fish and the rest as accessories. It
 * then writes each item's price into the shop entry with the same index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ItemsHolderNamespace
{
    public class ItemsHolder : MonoBehaviour
    {
        /// <summary>
        /// Set in OnEnable rather than Awake, so it stays null until a holder is first enabled and
        /// then refers to the latest enabled one.
        /// </summary>
        public static ItemsHolder instance;

        public ItemsStore existingItems;

        private void Awake()
        {
        }

        private void OnEnable()
        {
            instance = this;
            // Removed again in OnDisable, so Initialize runs on shop opening only while this
            // holder is enabled.
            AquariumCanvasEvents.OnOpenShop += Initialize;
        }

        private void OnDisable()
        {
            AquariumCanvasEvents.OnOpenShop -= Initialize;
        }

        internal void Initialize()
        {
            // The (ushort) cast selects the item indexer; an int would pick the section indexer.
            // itemsCount is re-summed on every iteration.
            for (int i = 0; i < existingItems.itemsCount; i++)
            {
                existingItems[(ushort)i].uid = (ushort)i;
            }


            // Long enough for the indices written below, whatever the store's size.
            int[] progress = new int[Math.Max(existingItems.itemsCount, 21)];
            progress[2] = 1;
            progress[0] = 2;
            progress[5] = 1;
            progress[20] = 2;


            // get items progress;
            GetItemsProgress(progress);
        }


        internal void GetItemsProgress(int[] progress)
        {
            for (int s = 0; s < existingItems.sections.Count; s++)
            {
                for (int i = 0; i < existingItems.sections[s].items.Count; i++)
                {
                    // The section index alone decides the type: section 0 gets FISH, and every
                    // other section gets ACCESSORY.
                    existingItems.sections[s].items[i].type = s == 0 ? ItemType.FISH : ItemType.ACCESSORY;
                }
            }


            for (int u = 0; u < existingItems.itemsCount; u++)
            {
                // Pairs the u-th shop entry with the item whose flat uid is u. The shop's items
                // must therefore follow the same order and hold at least itemsCount entries.
                ShopMenu.instance.items[u].SetupUIElement(existingItems[(ushort)u].price);
            }
        }



    }

    /// <summary>
    /// Serializable lets Unity store the sections and items inside the serialized existingItems
    /// field.
    /// </summary>
    [Serializable]
    public class ItemsStore
    {
        /// <summary>
        /// List order defines the flat numbering: the first section's items come first, then the
        /// next section's, and so on.
        /// </summary>
        public List<ItemSection> sections;

        /// <summary>
        /// Returns the section holding a flat uid. uid must be below itemsCount, because the loop
        /// only stops once a section's size takes r below zero.
        /// </summary>
        public int GetItemSection(ushort uid)
        {
            int r = uid;
            int section = 0;

            // Example with section sizes 3 and 4 and uid 5: r goes from 5 to 2 (section 1), then
            // to -2 (section 2). The loop ends and section steps back to 1. Empty sections
            // subtract nothing and are stepped over.
            while (r >= 0) {
                r -= sections[section].items.Count;
                section++;
            }

            section--;
            return section;
        }

        public int GetLocalItemUID(ushort uid)
        {
            int r = uid;
            int section = 0;

            while (r >= 0) {
                r -= sections[section].items.Count;
                section++;
            }

            section--;
            // r is now minus the number of items after the uid in its section, so adding the
            // section size gives the local index. For sizes 3 and 4 and uid 5, this is -2 + 4 = 2.
            int localItemUID = r + sections[section].items.Count;


            return localItemUID;
        }


        /// <summary>
        /// Summed over all sections on every access, so it follows any change to the lists.
        /// </summary>
        public int itemsCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < sections.Count; i++)
                {
                    count += sections[i].items.Count;
                }
                return count;
            }
        }


        public Item this[ushort uid]
        {
            get
            {
                // An out-of-range uid logs an error and returns null instead of walking past the
                // last section, so callers must handle null.
                if(uid >= itemsCount) { Debug.LogError("INDEX OUT OF BOUNDS!!!"); return null; }

                int r = uid;
                int section = 0;

                while(r >= 0) {
                    r -= sections[section].items.Count;
                    section++;
                }

                section--;
                int localItemUID = r  + sections[section].items.Count;


                return sections[section].items[localItemUID];
            }
            set
            {
                // The setter skips the write under the same bounds check.
                if (uid >= itemsCount) { Debug.LogError("INDEX OUT OF BOUNDS!!!"); return; }

                int r = uid;
                int section = 0;

                while (r >= 0) {
                    r -= sections[section].items.Count;
                    section++;
                }

                section--;
                int localItemUID = r + sections[section].items.Count;

                sections[section].items[localItemUID] = value;
            }
        }


        /// <summary>
        /// Section access by position; an int argument chooses this overload over the ushort item
        /// indexer.
        /// </summary>
        public ItemSection this[int index]
        {
            get
            {
                return sections[index];
            }
            set
            { 
                sections[index] = value;
            }
        }
    }

    [Serializable]
    public class ItemSection
    {
        public string sectionName;
        public List<Item> items;

        public Item this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }
    }

    [Serializable]
    public class Item
    {
        public string name;
        /// <summary>
        /// Flat index across sections, written by ItemsHolder.Initialize.
        /// </summary>
        public ushort uid;
        public int price;
        public bool unlocked;
        /// <summary>
        /// Set from the section index in GetItemsProgress.
        /// </summary>
        public ItemType type;
    }
}
