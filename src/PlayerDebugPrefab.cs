/*
 * Each frame, builds debug text from the player's position and turn/agility counters, passing each
 * line-appending action to Configure.Condition under its own key, then writes it to the UILabel at
 * depth 30.
 */
using UnityEngine;
using System.Text;


public class PlayerDebugPrefab : MonoBehaviour
{
    void Update()
    {
        var playerObject = RogueLib.PlayerManager.Instance.playerClass;

        var text = new StringBuilder();

        Configure.Condition("Game.DebugPlayer.Position", () => text.AppendLine().AppendFormat("Position:{0}", playerObject.position.ToString()));
        Configure.Condition("Game.DebugPlayer.StepCount", () => text.AppendLine().AppendFormat("Step:{0}/{1}", playerObject.turnCounter, playerObject.agilityCounter));

        GetComponent<UILabel>().text = text.ToString();
        GetComponent<UILabel>().depth = 30;
    }
}
