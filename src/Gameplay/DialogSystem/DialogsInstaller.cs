/*
 * Zenject installer for the dialog system that registers no bindings.
 */
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    public class DialogsInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
        }
    }
}
