/*
 * Builds the skin shop canvas under Interface: a themed background, title, diamonds, secret skin
 * counter, rewarded video and buttons, then a scroll view whose content holds one node per
 * SkinNames entry. SkinNode makes each node with a name text, four theme swatches, locked-by-price
 * and locked-by-follow roots, and a secret lock cover that is active only for the secret index.
 * The nodes are created in index order, so sibling order matches skin index.
 */
using Assets.Classes.Game;
using Assets.Classes.Game.Skins;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class SceneBuilder
    {
        private static Canvas skinShopCanvas;
        private static ScrollRect skinShopScroll;
        private static GameObject skinNodesRoot;
        private static GameObject skinShopRW;

        /// <summary>
        /// The skin shop: a scroll view with one node per skin (sibling order = skin index), the
        /// diamonds, the rewarded video, the secret skin's games count and the buttons.
        /// </summary>
        private static void BuildSkinShopUI()
        {
            skinShopCanvas = OverlayCanvas("SkinShopUI", Interface.transform);
            var ui = skinShopCanvas.transform;
            Img("Shop Background", ui, 0, 0, Screen.width, Screen.height, Color.white)
                .gameObject.AddComponent<Chameleon>().TargetElement = ColorTheme.ColorThemeColorElement.BackgroundColor1;
            Txt("Shop Title", ui, 0, 860, "SKINS");
            DiamondIcon("Shop Diamond Icon", ui, 380, 860);
            Make<UIDiamonds>("Shop Diamonds", ui).Text = Txt("Shop Diamonds Count", ui, 460, 860, "", 120, 80);
            Make<SecretSkinGamesPlayedCount>("Secret Skin Games", ui).Text = Txt("Secret Skin Games Text", ui, 0, 760, "SECRET SKIN: PLAY 50 GAMES");
            // The rewarded video object is kept in skinShopRW.
            skinShopRW = Button("Shop Rewarded Video", ui, -250, -800, "VIDEO +10", 400).gameObject;
            Button("Back Button", ui, 250, -800, "BACK", 400);
            Button("Restore Button", ui, -350, -900, "RESTORE", 300, 80);

            skinShopScroll = UIObj("Scroll", ui, 0, -50, 1040, 1500).AddComponent<ScrollRect>();
            skinNodesRoot = UIObj("Content", skinShopScroll.transform, 0, 0, 1040, 1500);
            for (int i = 0; i < SkinNames.Length; i++)
            {
                // There are four columns, x = -390 + (i % 4) * 260, giving -390, -130, 130 and
                // 390, and rows from integer division, y = 600 - (i / 4) * 310: skin 19 lands at
                // column 3, row 4, (390, -640), and the 20 skins fill five rows.
                SkinNode(i, skinNodesRoot.transform, -390 + i % 4 * 260, 600 - i / 4 * 310);
            }
        }

        private static void SkinNode(int index, Transform parent, float x, float y)
        {
            string name = "Skin" + index;
            // The object is named "Skin" plus the index, not the skin's name, so the name text is
            // left empty.
            var image = Img(name, parent, x, y, 240, 290, new Color(0.9f, 0.9f, 0.9f));
            var node = image.gameObject.AddComponent<SSSkinNode>();
            node.IsSecret = index == SecretSkinIndex;
            node.SelectedColor = new Color(1f, 0.85f, 0.3f);
            node.TextNode = Txt(name + " Name", image.transform, 0, 110, "", 220, 50);
            Img("GemsPreview", image.transform, -80, -110, 40, 40, Color.white);

            node.UnlockedRoot = UIObj(name + " Unlocked", image.transform, 0, 0, 220, 100);
            // The four swatches sit at x -75, -25, 25 and 75, each 40 wide, inside the unlocked
            // root.
            var themes = new Image[4];
            for (int j = 0; j < 4; j++)
            {
                themes[j] = Img(name + " Theme " + (j + 1), node.UnlockedRoot.transform, -75 + j * 50, 0, 40, 80, Color.white);
            }
            node.Theme1 = themes[0];
            node.Theme2 = themes[1];
            node.Theme3 = themes[2];
            node.Theme4 = themes[3];

            // The price, follow and secret roots all overlap the node's centre, and all three are
            // created active.
            node.LockedWithPriceRoot = UIObj(name + " Locked Price", image.transform, 0, 0, 220, 100);
            node.LockedPrice = Txt(name + " Price", node.LockedWithPriceRoot.transform, 0, 0, "", 200, 60);
            node.LockedWithTwitterRoot = UIObj(name + " Locked Follow", image.transform, 0, 0, 220, 100);
            node.LockedTwitterMessage = Txt(name + " Follow", node.LockedWithTwitterRoot.transform, 0, 0, "", 220, 100);
            node.SecrentSkinLockedSpecialRoot = Img(name + " Secret Lock", image.transform, 0, 0, 240, 290, Color.black).gameObject;
            Txt(name + " Secret Text", node.SecrentSkinLockedSpecialRoot.transform, 0, 0, "PLAY 50 GAMES", 220, 100);
            // The black cover spans the whole 240 by 290 node and is switched off here, whether or
            // not the node is the secret one.
            node.SecrentSkinLockedSpecialRoot.SetActive(false);
        }
    }
}
