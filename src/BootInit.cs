/*
 * Builds the game's manager hierarchy when the game loads. Each manager prefab is loaded from the
 * Resources "Boot" folder, instantiated at the origin and parented under one empty root object.
 * The managers' BaseTask components are then handed to TaskManager in a separate order from the
 * one they were created in. Creation and registration therefore form two steps: every object
 * exists before any task is registered.
 */
using UnityEngine;
using CommonLib;

public class BootInit : MonoBehaviour {
	/// <summary>
	/// With no argument this attribute uses Unity's default load type, AfterSceneLoad, so Init runs
	/// once after the first scene has loaded.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	public static void Init () {
		// Every manager is parented to this root, so the whole set sits under one object in the
		// hierarchy.
		GameObject mainObj = new GameObject("Boot obj");
		// TaskManager is created first, and its Awake runs inside Instantiate before any other
		// manager exists. If a prefab path is missing, the as-cast yields null and Instantiate
		// throws, which stops the rest of the boot.
		GameObject task = (GameObject)GameObject.Instantiate(Resources.Load("Boot/TaskManager") as GameObject, Vector3.zero, Quaternion.identity);
		// Assigning transform.parent keeps world position; both are at the origin, so local
		// position stays zero.
		task.transform.parent = mainObj.transform;
		GameObject database = (GameObject)GameObject.Instantiate(Resources.Load("Boot/DatabaseManager") as GameObject, Vector3.zero, Quaternion.identity);
		database.transform.parent = mainObj.transform;
		GameObject saveData = (GameObject)GameObject.Instantiate(Resources.Load("Boot/SaveDataManager") as GameObject, Vector3.zero, Quaternion.identity);
		saveData.transform.parent = mainObj.transform;
		GameObject item = (GameObject)GameObject.Instantiate(Resources.Load("Boot/ItemManager") as GameObject, Vector3.zero, Quaternion.identity);
		item.transform.parent = mainObj.transform;
		GameObject effect = (GameObject)GameObject.Instantiate(Resources.Load("Boot/EffectManager") as GameObject, Vector3.zero, Quaternion.identity);
		effect.transform.parent = mainObj.transform;
		GameObject screen = (GameObject)GameObject.Instantiate(Resources.Load("Boot/ScreenManager") as GameObject, Vector3.zero, Quaternion.identity);
		screen.transform.parent = mainObj.transform;
		GameObject input = (GameObject)GameObject.Instantiate(Resources.Load("Boot/InputManager") as GameObject, Vector3.zero, Quaternion.identity);
		input.transform.parent = mainObj.transform;
		GameObject atlas = (GameObject)GameObject.Instantiate(Resources.Load("Boot/AtlasManager") as GameObject, Vector3.zero, Quaternion.identity);
		atlas.transform.parent = mainObj.transform;
		GameObject player = (GameObject)GameObject.Instantiate(Resources.Load("Boot/PlayerManager") as GameObject, Vector3.zero, Quaternion.identity);
		player.transform.parent = mainObj.transform;
		GameObject mainGame = (GameObject)GameObject.Instantiate(Resources.Load("Boot/MainGameManager") as GameObject, Vector3.zero, Quaternion.identity);
		mainGame.transform.parent = mainObj.transform;
		GameObject battle = (GameObject)GameObject.Instantiate(Resources.Load("Boot/BattleManager") as GameObject, Vector3.zero, Quaternion.identity);
		battle.transform.parent = mainObj.transform;
		GameObject enemy = (GameObject)GameObject.Instantiate(Resources.Load("Boot/EnemyManager") as GameObject, Vector3.zero, Quaternion.identity);
		enemy.transform.parent = mainObj.transform;
		GameObject dialog = (GameObject)GameObject.Instantiate(Resources.Load("Boot/DialogManager") as GameObject, Vector3.zero, Quaternion.identity);
		dialog.transform.parent = mainObj.transform;
		GameObject prefab = (GameObject)GameObject.Instantiate(Resources.Load("Boot/PrefabManager") as GameObject, Vector3.zero, Quaternion.identity);
		prefab.transform.parent = mainObj.transform;
		GameObject setting = (GameObject)GameObject.Instantiate(Resources.Load("Boot/SystemSettingManager") as GameObject, Vector3.zero, Quaternion.identity);
		setting.transform.parent = mainObj.transform;
		GameObject audio = (GameObject)GameObject.Instantiate(Resources.Load("Boot/AudioManager") as GameObject, Vector3.zero, Quaternion.identity);
		audio.transform.parent = mainObj.transform;
		GameObject skill = (GameObject)GameObject.Instantiate(Resources.Load("Boot/SkillManager") as GameObject, Vector3.zero, Quaternion.identity);
		skill.transform.parent = mainObj.transform;
		GameObject enemyBehavior = (GameObject)GameObject.Instantiate(Resources.Load("Boot/EnemyBehaviorManager") as GameObject, Vector3.zero, Quaternion.identity);
		enemyBehavior.transform.parent = mainObj.transform;
		GameObject colosseum = (GameObject)GameObject.Instantiate(Resources.Load("Boot/ColosseumManager") as GameObject, Vector3.zero, Quaternion.identity);
		colosseum.transform.parent = mainObj.transform;
		GameObject achievement = (GameObject)GameObject.Instantiate(Resources.Load("Boot/AchievementManager") as GameObject, Vector3.zero, Quaternion.identity);
		achievement.transform.parent = mainObj.transform;
		GameObject selreRex = (GameObject)GameObject.Instantiate(Resources.Load("Boot/SelreRexManager") as GameObject, Vector3.zero, Quaternion.identity);
		selreRex.transform.parent = mainObj.transform;
		GameObject eventReward = (GameObject)GameObject.Instantiate(Resources.Load("Boot/EventRewardManager") as GameObject, Vector3.zero, Quaternion.identity);
		eventReward.transform.parent = mainObj.transform;
		GameObject debug = (GameObject)GameObject.Instantiate(Resources.Load("Boot/DebugManager") as GameObject, Vector3.zero, Quaternion.identity);
		debug.transform.parent = mainObj.transform;
		
		// Registration order differs from creation order: achievement comes before player and
		// dialog before mainGame. The TaskManager, PrefabManager and SelreRexManager objects are
		// not passed to Add. GetComponent returns null when a prefab has no BaseTask component.
		TaskManager.Add(database.GetComponent<BaseTask>());
		TaskManager.Add(saveData.GetComponent<BaseTask>());
		TaskManager.Add(item.GetComponent<BaseTask>());
		TaskManager.Add(effect.GetComponent<BaseTask>());
		TaskManager.Add(screen.GetComponent<BaseTask>());
		TaskManager.Add(input.GetComponent<BaseTask>());
		TaskManager.Add(atlas.GetComponent<BaseTask>());
		TaskManager.Add(achievement.GetComponent<BaseTask>());
		TaskManager.Add(player.GetComponent<BaseTask>());
		TaskManager.Add(dialog.GetComponent<BaseTask>());
		TaskManager.Add(mainGame.GetComponent<BaseTask>());
		TaskManager.Add(battle.GetComponent<BaseTask>());
		TaskManager.Add(enemy.GetComponent<BaseTask>());
		TaskManager.Add(setting.GetComponent<BaseTask>());
		TaskManager.Add(audio.GetComponent<BaseTask>());
		TaskManager.Add(skill.GetComponent<BaseTask>());
		TaskManager.Add(enemyBehavior.GetComponent<BaseTask>());
		TaskManager.Add(colosseum.GetComponent<BaseTask>());
		TaskManager.Add(eventReward.GetComponent<BaseTask>());
		TaskManager.Add(debug.GetComponent<BaseTask>());
	}
} // BootInit
