/*
 * Singleton label that shows progress toward secret skins as games played over the required count,
 * for example "12/50"; the count is not capped.
 */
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
      Text.text = TelbetorGame.Instance.GamesPlayed + "/" + SSSkinNode.SecretSkinNeededGames;
    }
  }
}
