using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the home screen's jobs that the scene file holds (not in the
    /// repository), beside what Scenes builds: the fairy's spots, and the login bonus cards.
    /// </summary>
    public static class Frames
    {
        public static void Home(HomeManager home)
        {
            home.fairyManager.Positions = Array.ConvertAll((FairyPosition[])Enum.GetValues(typeof(FairyPosition)), p => new FairyPositionData { Id = p });
            // The login bonus cards: the day cell each grid copies, the buttons that go on.
            var bonus = home.loginBonusManager;
            foreach (var grid in new[] { bonus.NormalGrid, bonus.SpecialGrid })
            {
                EngineLoop.CreateBlank("Cell", grid.transform).SetActive(false);
            }
            EventDelegate.Set(bonus.NormalButton.onClick, new EventDelegate(bonus, "Next"));
            EventDelegate.Set(bonus.SpecialButton.onClick, new EventDelegate(bonus, "Next"));
            // The stamina bar: its count tweens to a new value; its button offers to fill it.
            home.staminaBar.tweenTime = 0.5f;
            var recover = new GameObject("Button(Recover)");
            recover.transform.SetParent(home.staminaBar.transform, false);
            EventDelegate.Set(recover.AddComponent<UIButton>().onClick, new EventDelegate(home, "OpenStaminaRecoveryDialog"));
        }
    }
}
