using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one screen at a time under itself: a fresh copy of the screen prefab of each state, so a
/// screen returned to starts afresh.
/// </summary>
public class GameNavigationController : Singleton<GameNavigationController> {

	public enum GameState {
		MainMenu,
		ModeSelection,
		CalenderScene,
		CareerMode,
		TimerMode,
		MakerMode,
		ScoreBoard,
		NewItem
	}

	// One screen prefab per state, in the order of GameState.
	public GameObject[] panels = null;

	private List<GameState> states = new List<GameState>();

	public GameObject CurrentPanel { get; private set; }

	public GameState CurrentState {
		get { return states[states.Count - 1]; }
	}

	private void Start() {
		PushPanel(GameState.MainMenu);
	}

	public void PushPanel(GameState state) {
		states.Add(state);
		ShowPanel(state);
	}

	public void PopMenuToState(GameState state) {
		int index = states.LastIndexOf(state);
		states.RemoveRange(index + 1, states.Count - index - 1);
		ShowPanel(state);
	}

	private void ShowPanel(GameState state) {
		if (CurrentPanel != null) {
			Destroy(CurrentPanel);
		}
		CurrentPanel = NGUITools.AddChild(gameObject, panels[(int)state]);
		CurrentPanel.SetActive(true);
	}
}
