using Assets.Classes.Core;

namespace Assets.Classes.Game
{
    /// <summary>
    /// Switches antialiasing between the UI screens and gameplay; none where the device has it
    /// disabled.
    /// </summary>
    public class AntialiasingManager : SingletonEntity<AntialiasingManager>
    {
        public int UIAntialiasingLevel = 8;
        public int GameplayAntialiasingLevel = 4;

        public void OnUIEnter()
        {
            SetLevel(UIAntialiasingLevel);
        }

        public void OnUIExit()
        {
            SetLevel(GameplayAntialiasingLevel);
        }

        private void SetLevel(int level)
        {
            var quality = GraphicsQuality.Instance;
            quality.SetAntialiasingLevel(quality.DetectAntialiasingMode() == GraphicsQuality.AntialiasingMode.Disabled ? 0 : level);
        }
    }
}
