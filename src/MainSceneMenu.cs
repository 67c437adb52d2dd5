/*
 * Drives the main menu as panels under Panel, one shown at a time. Start wires every
 * CustomSoundButtonScript below this object to OnClick, starts music and shows MainPanel. OnClick
 * maps the clicked button's name to a state, hides the current panel and calls SwitchMenu, which
 * shows that state's panel and records it in menuState. The VR and no-VR buttons also start the
 * game through the UX on Main.
 */
using UnityEngine;
using System.Threading;

using GameMenu;

public class MainSceneMenu : MonoBehaviour {

	/// <summary>
	/// Static, so it stays false on later loads in the same run; only the first Start blocks the
	/// main thread for two seconds.
	/// </summary>
	protected static bool first_load = true;

	enum ActiveMenuState {
		Main,
		Info1,
		Info2,
		Credits,
		ChooseMode,
		WearTheGlasses,
		StartingVR,
		StartingNOVR,
		none,
	}
	private ActiveMenuState savedMenuState;
	private ActiveMenuState menuState;
	
	private GameObject CurrentlyActivePanel;

	void Start () {
		if (first_load) {
			Thread.Sleep(2000);
			first_load = false;
		}
		
		AddButtonsHandler();
		CurrentlyActivePanel = GameObject.Find ("MainPanel");
		savedMenuState = ActiveMenuState.Main;
		
		
		GameObject.Find ("MusicBox").GetComponent<MusicBox>().PlayMusic(0);
		
		// Activate starting panel and other stuff
		CurrentlyActivePanel = transform.Find("Panel/MainPanel").gameObject;
		CurrentlyActivePanel.SetActive(true);
		
		CheckTheGyro();
	}
	
	private void CheckTheGyro(){
		// Without a gyroscope the flight button is hidden and a notice panel shown.
		if (SystemInfo.supportsGyroscope == false){
			transform.Find("Panel/MainPanel/BodyPanel/FlightBut").gameObject.SetActive(false);
			transform.Find("Panel/MainPanel/BodyPanel/NoGyroPanel").gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	private void AddButtonsHandler(){
		// Passing true includes buttons on inactive panels, so they are wired before those panels
		// appear.
		CustomSoundButtonScript[] allButts = transform.GetComponentsInChildren<CustomSoundButtonScript>(true);

		foreach (CustomSoundButtonScript button in allButts){
			button.actionOnClick += OnClick;
		}
	}

	/// <summary>
	/// Вот так в меню для каждой кнопки делается назначение функции клика, менять надо тольк сам вызов функции SwitchMenu
	/// в зависимости от нажатой кнопки
	/// </summary>
	/// <param name="_go">_go.</param>
	private void OnClick(GameObject _go){
		ActiveMenuState stateToSwitchInto = ActiveMenuState.none;

		switch (_go.name){
		case "FlightBut":
			stateToSwitchInto = ActiveMenuState.ChooseMode;
			break;
		case "InformationBut":
			stateToSwitchInto = ActiveMenuState.Info1;
			break;
		case "MoreBut1":
			stateToSwitchInto = ActiveMenuState.Info2;
			break;
		case "BackBut1":
			stateToSwitchInto = ActiveMenuState.Main;
			break;
		case "MoreBut2":
			stateToSwitchInto = ActiveMenuState.Credits;
			break;
		case "BackBut2":
			stateToSwitchInto = ActiveMenuState.Info1;
			break;
		case "BackBut3":
			stateToSwitchInto = ActiveMenuState.Info2;
			break;
		case "BackBut4":
			// Opening ChooseMode saves the prior menuState, so from Main this reopens MainPanel.
			stateToSwitchInto = savedMenuState;
			break;
		case "VRBut":
			Debug.Log("VR");
			GameObject.Find ("Main").GetComponent<UX>().StartWithVR();
			stateToSwitchInto = ActiveMenuState.StartingVR;
			break;
		case "NOVRBut":
			Debug.Log("NoVR");
			GameObject.Find ("Main").GetComponent<UX>().StartWithNoVR();
			stateToSwitchInto = ActiveMenuState.StartingNOVR;
			break;
		default:
			stateToSwitchInto = ActiveMenuState.none;
			break;
		}

		// Unknown names give none, leaving the current panel shown.
		if (stateToSwitchInto != ActiveMenuState.none) {
			CurrentlyActivePanel.SetActive(false);
			SwitchMenu (stateToSwitchInto);
		}

		
	}
	private void SwitchMenu(ActiveMenuState _state){
		switch (_state){
		case ActiveMenuState.Main:
			CurrentlyActivePanel = transform.Find ("Panel/MainPanel").gameObject;
			break;
		case ActiveMenuState.Info1:
			CurrentlyActivePanel = transform.Find ("Panel/Information1").gameObject;
			break;
		case ActiveMenuState.Info2:
			CurrentlyActivePanel = transform.Find ("Panel/Information2").gameObject;
			break;
		case ActiveMenuState.Credits:
			CurrentlyActivePanel = transform.Find ("Panel/Credits").gameObject;
			UnityAnalyticsIntegration.CreditsShowEvent();
			break;
		case ActiveMenuState.ChooseMode:
			CurrentlyActivePanel = transform.Find ("Panel/ChooseMode").gameObject;
			savedMenuState=menuState;
			break;
		case ActiveMenuState.StartingVR:
			CurrentlyActivePanel = transform.Find ("Panel/WearOnGlassesPanel").gameObject;
			break;
		case ActiveMenuState.StartingNOVR:
			CurrentlyActivePanel = transform.Find ("Panel/LoadingPanel").gameObject;
			break;
		}
		menuState = _state;
		CurrentlyActivePanel.SetActive(true);
		
	}
	
}
