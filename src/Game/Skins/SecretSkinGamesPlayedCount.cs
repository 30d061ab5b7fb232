using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Game.Skins;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game.Skins
{
  public class SecretSkinGamesPlayedCount : SingletonEntity<SecretSkinGamesPlayedCount>
  {
    public Text Text;

    public void Refresh()
    {
      // The goal 50 is written by hand and has to match SSSkinNode.SecretSkinNeededGames.
      Text.text = TelbetorGame.Instance.GamesPlayed + "/50";
    }
  }
}
