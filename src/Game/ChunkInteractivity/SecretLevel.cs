/*
 * Singleton whose IsActive is true only while the Skins singleton's current skin index is 19.
 */
using Assets.Classes.Core;
using Assets.Classes.Game.Skins;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class SecretLevel : SingletonEntity<SecretLevel>
	{
		public bool IsActive { get { return Skins.Skins.Instance.CurrentSkinIndex == 19; } }
	}
}
