/*
 * Builds the end scene: a tagged speaker whose AudioSource becomes the canvas UIController's tap
 * sound, a ScoreDisplay with its five texts as children, and a Menu button that passes "MainMenu"
 * to UIController.SceneChange.
 */
using UnityEngine;
using Make = Build;

// The "EndScene" scene: the final score; the music is the menu's, kept across scenes.
static class EndScene
{
    public static void Build()
    {
        var speaker = Make.Obj("Speaker", null, "AudioSpeaker").AddComponent<AudioSource>();
        speaker.clip = new AudioClip("tap", 0.1f);

        var canvas = Make.Obj("Canvas", null, "GameController");
        var ui = canvas.AddComponent<UIController>();
        ui.screenEffect = Make.Obj("Flash", canvas.transform).AddComponent<Animator>();
        ui.tapSound = speaker;

        var score = Make.Obj("ScoreDisplay", canvas.transform).AddComponent<ScoreDisplay>();
        // The game scene's game-over panel builds the same display with endScene false.
        score.endScene = true;
        score.title = Make.Text("Title", score.transform, "The End");
        score.title2 = Make.Text("Title2", score.transform);
        score.scoreText = Make.Text("Score", score.transform);
        score.multiplierText = Make.Text("Multiplier", score.transform);
        score.CoinText = Make.Text("CoinsEarned", score.transform);

        Make.Button("Menu", canvas.transform, () => ui.SceneChange("MainMenu"), "Menu");
    }
}
