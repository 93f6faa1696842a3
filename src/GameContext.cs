/*
 * Singleton whose public fields hold the scene's controllers, data and UI objects, so components
 * such as StageController can fetch them through Instance.
 */
using UnityEngine;

public class GameContext : SingletonMonoBehaviour<GameContext> {
	public GameObject ballController;
	public GameData gameData;
	public GamePresenter gamePresenter;
	public StageProgressUI stageProgressUI;
	public StageLogic stageLogic;
	public StageController stageController;
	public BallSpawner ballSpawner;
	public BallShooter ballShooter;
	public GameObject targetParent;
	public TargetColorController targetColorController;
	public GameObject privacyPolicyButton;
}
