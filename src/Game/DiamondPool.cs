/*
 * A singleton pool of Diamond objects, created lazily by Initialize. Initialize runs on the first
 * Awake, SpawnDiamond or ReleaseDiamond call and builds Size inactive diamonds parented to the
 * pool. SpawnDiamond hands out the first one not in the used list; ReleaseDiamond deactivates a
 * diamond, reparents it under the pool and removes it from the used list.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class DiamondPool : SingletonEntity<DiamondPool>
    {
        public List<Diamond> Diamonds { get; private set; }
        /// <summary>
        /// The number of diamonds built up front. It is read once by Initialize, so later changes
        /// have no effect.
        /// </summary>
        public int Size = 6;

        /// <summary>
        /// The pooled diamonds currently handed out; always a subset of Diamonds.
        /// </summary>
        private List<Diamond> used;

        private Diamond InstantiateDiamond()
        {
            return Instantiate(Gameplay.Instance.DiamondPrefab.gameObject).GetComponent<Diamond>();
        }

        public void ReleaseDiamond(Diamond d)
        {
            // Initialize is idempotent, so calling it here lets release work even before Awake.
            Initialize();
            d.transform.parent = transform;
            d.gameObject.SetActive(false);
            // List.Remove returns false and changes nothing for a diamond that is not in the list.
            used.Remove(d);
        }

        public Diamond SpawnDiamond()
        {
            Initialize();
            // Contains is a linear scan inside a linear scan; with Size 6 this is at most 36
            // checks.
            Diamond freeDiamond = Diamonds.FirstOrDefault(diamond => !used.Contains(diamond));

            // With all six pooled diamonds in use, a seventh call returns a new instance that is
            // added to neither list, so it is never handed out again by this pool.
            if (freeDiamond == null)
            {
                Debug.Log("freeDiamond == null");
                return InstantiateDiamond();
            }

            freeDiamond.gameObject.SetActive(true);
            used.Add(freeDiamond);
            freeDiamond.Spawn();
            return freeDiamond;
        }

        private bool isInit;
        private void Initialize()
        {
            if (isInit)
            {
                return;
            }

            isInit = true;

            Diamonds = new List<Diamond>();
            used = new List<Diamond>();

            for (int i = 0; i < Size; i++)
            {
                Diamond diamond = InstantiateDiamond();
                diamond.transform.parent = transform;
                diamond.gameObject.SetActive(false);
                Diamonds.Add(diamond);
            }
        }

        private void Awake()
        {
            Initialize();
        }
    }
}
