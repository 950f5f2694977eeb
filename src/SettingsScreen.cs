/*
 * A screen that takes all its behaviour from GameScreen.
 */
using UnityEngine;

public class SettingsScreen : GameScreen {
}
