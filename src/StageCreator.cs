/*
 * Builds a stage from one prefab plus a per-level data table, tracks a timed create and break
 * cycle, and tears stages down. Create instantiates the stage under stageRoot, colors its Target
 * child and rings Target2 with pre-stuck arrows at the table's angles. It then writes the required
 * arrows, rotation speed and shift level into the stage's StageData. DestroyAnimation switches to
 * Breaking, after which Update drops every stageRoot child with growing speed and destroys them
 * and the balls after two seconds. Both timers share elapsedTime.
 */
using System;
using UnityEngine;

/// <summary>
/// 事前に強引に指定しているが柔軟性が無い
/// ステージは固定化している
/// </summary>
public class StageCreator : MonoBehaviour {
	/// <summary>
	/// Only stages[0] is ever instantiated; the stage index chooses table data, not a prefab.
	/// </summary>
	[SerializeField] GameObject[] stages; // ステージ

	/// <summary>
	/// Parent of built stages; the fall animation and Destroy act on all of its direct children.
	/// </summary>
	[SerializeField] GameObject stageRoot;

	/// <summary>
	/// Holds spawned balls; Destroy and DestroyBallRootChildren empty it.
	/// </summary>
	[SerializeField] GameObject ballRoot;

	[SerializeField] GameObject arrowPrefab;

	/// <summary>
	/// None holds only before the first Create or DestroyAnimation. Created and Broke stay until
	/// one of those is called again, because Update changes nothing in them.
	/// </summary>
	public enum State {
		None,
		Creating,
		Created,
		Breaking,
		Broke
	}

	public GameObject stageObject;

	/// <summary>
	/// Create sets these to the stage's direct children named Target and Target2, or leaves them
	/// null when absent.
	/// </summary>
	public Transform targetTransform;
	public Transform targetTransform2;

	State state = State.None;

	const float waitDestroyTime = 2.0f;
	const float waitCreateTime = 3.0f;
	/// <summary>
	/// Shared by the Creating and Breaking timers; Create and DestroyAnimation reset it to zero.
	/// </summary>
	float elapsedTime;

	/// <summary>
	/// One row of stage tuning: angles in degrees where pre-stuck arrows sit, the base arrow count
	/// needed to clear, and rotateSpeed and shiftLevel, the last two copied unchanged into
	/// StageData.
	/// </summary>
	private struct Stage {
		public float[] angles;
		public int requireArrowNum;
		public float rotateSpeed;
		public int shiftLevel;
	}

	[SerializeField]
	private TargetColorController targetColorController;

	[SerializeField]
	private GameData gameData;

	/// <summary>
	/// Holds 25 rows indexed from 0. The last ten repeat rows 5 to 14 with shiftLevel 1, and
	/// StageController wraps the stage number over the row count.
	/// </summary>
	private static readonly Stage[] stageLevelData = new[] {
		// 0 = 1
		new Stage() {
			angles = new[] { 90f },
			requireArrowNum = 10,
			rotateSpeed = 30f,
			shiftLevel = 0,
		},
		// 1 = 2
		new Stage() {
			angles = new[] { 90f, 110f },
			requireArrowNum = 10,
			rotateSpeed = 40f,
			shiftLevel = 0,
		},
		// 2 = 3
		new Stage() {
			angles = new[] { 90f, 110f, 130f },
			requireArrowNum = 10,
			rotateSpeed = -30f,
			shiftLevel = 0,
		},
		// 3 = 4
		new Stage() {
			angles = new[] { 90f, 180f, 270f },
			requireArrowNum = 10,
			rotateSpeed = 40f,
			shiftLevel = 0,
		},
		// 4 = 5
		new Stage() {
			angles = new[] { 0f, 90f, 180f, 270f },
			requireArrowNum = 10,
			rotateSpeed = 50f,
			shiftLevel = 0,
		},
		// 5 = 6
		new Stage() {
			angles = new[] { 90f, 135f, 180f, 270f },
			requireArrowNum = 10,
			rotateSpeed = 50f,
			shiftLevel = 0,
		},
		// 6 = 7
		new Stage() {
			angles = new[] { 0f, 72f, 144f, 216f, 288f },
			requireArrowNum = 10,
			rotateSpeed = 50f,
			shiftLevel = 0,
		},
		// 7 = 8
		new Stage() {
			angles = new[] { 0f, 60f, 120f, 180f, 240f, 300f },
			requireArrowNum = 10,
			rotateSpeed = -50f,
			shiftLevel = 0,
		},
		// 8 = 9
		new Stage() {
			angles = new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f },
			requireArrowNum = 10,
			rotateSpeed = 30f,
			shiftLevel = 0,
		},
		// 9 = 10
		new Stage() {
			angles = new[] { 0f, 20f, 40f, 60f, 80f, 100f },
			requireArrowNum = 10,
			rotateSpeed = -120f,
			shiftLevel = 0,
		},
		// 10 = 11
		new Stage() {
			angles = new[] { 0f, 40f, 80f, 120f, 160f, 200f, 240f, 280f, 320f },
			requireArrowNum = 10,
			rotateSpeed = 90f,
			shiftLevel = 0,
		},
		// 11 = 12
		new Stage() {
			angles = new[] { 0f, 20f, 40f, 60f, 80f, 100f, 120f, 140f, 160f, 180f },
			requireArrowNum = 10,
			rotateSpeed = 90f,
			shiftLevel = 0,
		},
		// 12 = 13
		new Stage() {
			angles = new[] {
				0f, 20f, 40f, 60f, 80f, 100f, 120f, 140f, 160f, 180f,
				200f, 220f, 240f, 260f, 280f, 300f, 320f, 340f
			},
			requireArrowNum = 10,
			rotateSpeed = 30f,
			shiftLevel = 0,
		},
		// 13 = 14
		new Stage() {
			angles = new[] { 0f, 72f, 144f, 216f, 288f },
			requireArrowNum = 10,
			rotateSpeed = -80f,
			shiftLevel = 0,
		},
		// 14 = 15
		new Stage() {
			angles = new[] { 0f, 60f, 120f, 180f, 240f, 300f },
			requireArrowNum = 10,
			rotateSpeed = 80f,
			shiftLevel = 0,
		},
		// 5 = 6
		new Stage() {
			angles = new[] { 90f, 135f, 180f, 270f },
			requireArrowNum = 10,
			rotateSpeed = 50f,
			shiftLevel = 1,
		},
		// 6 = 7
		new Stage() {
			angles = new[] { 0f, 72f, 144f, 216f, 288f },
			requireArrowNum = 10,
			rotateSpeed = 50f,
			shiftLevel = 1,
		},
		// 7 = 8
		new Stage() {
			angles = new[] { 0f, 60f, 120f, 180f, 240f, 300f },
			requireArrowNum = 10,
			rotateSpeed = -50f,
			shiftLevel = 1,
		},
		// 8 = 9
		new Stage() {
			angles = new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f },
			requireArrowNum = 10,
			rotateSpeed = 30f,
			shiftLevel = 1,
		},
		// 9 = 10
		new Stage() {
			angles = new[] { 0f, 20f, 40f, 60f, 80f, 100f },
			requireArrowNum = 10,
			rotateSpeed = -120f,
			shiftLevel = 1,
		},
		// 10 = 11
		new Stage() {
			angles = new[] { 0f, 40f, 80f, 120f, 160f, 200f, 240f, 280f, 320f },
			requireArrowNum = 10,
			rotateSpeed = 90f,
			shiftLevel = 1,
		},
		// 11 = 12
		new Stage() {
			angles = new[] { 0f, 20f, 40f, 60f, 80f, 100f, 120f, 140f, 160f, 180f },
			requireArrowNum = 10,
			rotateSpeed = 90f,
			shiftLevel = 1,
		},
		// 12 = 13
		new Stage() {
			angles = new[] {
				0f, 20f, 40f, 60f, 80f, 100f, 120f, 140f, 160f, 180f,
				200f, 220f, 240f, 260f, 280f, 300f, 320f, 340f
			},
			requireArrowNum = 10,
			rotateSpeed = 30f,
			shiftLevel = 1,
		},
		// 13 = 14
		new Stage() {
			angles = new[] { 0f, 72f, 144f, 216f, 288f },
			requireArrowNum = 10,
			rotateSpeed = -80f,
			shiftLevel = 1,
		},
		// 14 = 15
		new Stage() {
			angles = new[] { 0f, 60f, 120f, 180f, 240f, 300f },
			requireArrowNum = 10,
			rotateSpeed = 80f,
			shiftLevel = 1,
		},
    };

    /// <summary>
    /// Upper bound on the required arrow count after the per-cycle bonus is added.
    /// </summary>
    const int AllowMax = 100; // max arrow num

    public State GetState() {
        return state;
    }

    void Start() {
    }

    /// <summary>
    /// Update only advances timers; in Creating the stage is already built, and the state just
    /// becomes Created after three seconds.
    /// </summary>
    void Update() {
        switch (state) {
            case State.Breaking: // 破壊中
                // The animation runs before the timer advances, so the first frame after
                // DestroyAnimation moves nothing because elapsedTime is still 0.
                UpdateDestroyAnimation();
                elapsedTime += Time.deltaTime;
                // After more than two seconds the stage and all balls are destroyed and the state
                // settles at Broke.
                if (elapsedTime > waitDestroyTime) {
                    Destroy();
                    state = State.Broke;
                }

                break;

            case State.Broke: // 破壊終了

                break;

            case State.Creating: // 生成中
                elapsedTime += Time.deltaTime;
                if (elapsedTime > waitCreateTime) {
                    state = State.Created;
                }

                break;

            default:

                break;
        }
    }

    void Initialize() {
        elapsedTime = 0f;
    }

    /// <summary>
    /// Create leaves any earlier stage in place; StageController calls Destroy before it.
    /// </summary>
    public GameObject Create(int stageIndex) {
        elapsedTime = 0f;
        Debug.LogFormat("StageCreator.Create stageIndex={0}", stageIndex);

        state = State.Creating;

        stageObject = Instantiate(stages[0], // プレハブ指定
            new Vector3(0f, 0f, 0f), // 生成位置
            Quaternion.Euler(0f, 0f, 0f), // 生成角度
            stageRoot.transform
        );

        targetTransform = null;
        targetTransform2 = null;
        // Only direct children are searched, and if a name appears twice the last match wins.
        foreach (Transform child in stageObject.transform) {
            if (child.name == "Target") {
                targetTransform = child;
            }

            if (child.name == "Target2") {
                targetTransform2 = child;
            }
        }

        // The prefab needs a direct child named Target, or this line throws a
        // NullReferenceException.
        targetTransform.gameObject.GetComponent<Renderer>().material.color =
            targetColorController.GetRandomGradationColor(true);

        CreateChildren(stageIndex, targetTransform2);

        // The StageData component must be on the prefab's root object.
        var stageData = stageObject.GetComponent<StageData>();
        // stageIndex must be in 0..24, or the table lookups here throw.
        stageData.RequireArrowNum = GetRequireArrowNum(stageIndex);
        stageData.RotateSpeed = GetStageLevelData(stageIndex).rotateSpeed;
        stageData.ShiftLevel = GetStageLevelData(stageIndex).shiftLevel;
        return stageObject;
    }

    Stage GetStageLevelData(int stageIndex) {
        return stageLevelData[stageIndex];
    }

    /// <summary>
    /// Adds one arrow per full pass through the table. With 25 rows, CurrentStage 25 gives 10, 26
    /// gives 26 / 25 = 1 extra for 11, and 50 gives 12, all capped at AllowMax.
    /// </summary>
    int GetRequireArrowNum(int stageIndex) {
        int overNum = 0;

        if (gameData.CurrentStage > GetStageNum()) {
            // 総ステージ数の整数倍の時に overNum が増加するようにしているため、初期化後にインクリメントするのではなく、計算結果に直接足してあげるのが良いと思いました。
            overNum = gameData.CurrentStage / GetStageNum();
        }

        int requireArrowNum = GetStageLevelData(stageIndex).requireArrowNum + overNum;
        if (requireArrowNum > AllowMax) {
            requireArrowNum = AllowMax;
        }

        return requireArrowNum;
    }

    /// <summary>
    /// Places one arrow per angle in the row, each at half scale, kinematic and tinted with its own
    /// random color, as children of parent.
    /// </summary>
    void CreateChildren(int stageIndex, Transform parent) {

        Stage stage = GetStageLevelData(stageIndex);

        foreach (var angle in stage.angles) {
            float rad = angle * Mathf.Deg2Rad;

            // Points lie on a circle of radius 1.41, measured counter-clockwise from straight up:
            // angle 0 gives (0, 1.41) and 90 gives (-1.41, 0). The z rotation by the same angle
            // turns each arrow to face its spot, and the Vector2 becomes a world position with z =
            // 0.
            var pos = new Vector2(Mathf.Sin(rad) * -1f, Mathf.Cos(rad));
            pos *= 1.41f;
            var arrow = Instantiate(arrowPrefab, // プレハブ指定
                pos, // 生成位置
                Quaternion.Euler(0, 0, angle), // 生成角度
                parent
            );

            var rb = arrow.GetComponent<Rigidbody>();
            // Kinematic bodies ignore forces and gravity, so the arrows move only with their
            // parent.
            rb.isKinematic = true;

            //! 刺さっていない状態では刺さっている矢のスケールの半分にしたい
            arrow.transform.localScale = arrow.transform.localScale * 0.5f;
            arrow.layer = LayerMask.NameToLayer("StuckArrow");

            arrow.GetComponent<Renderer>().material.color = targetColorController.GetRandomGradationColor(true);
        }
    }

    /// <summary>
    /// Starts the Breaking phase that Update runs. Initialize zeroes elapsedTime, so the fall and
    /// the two-second wait both start from now.
    /// </summary>
    public void DestroyAnimation() {
        state = State.Breaking;

        HapticFeedback
            .PlayNotification(HapticFeedback.NotificationFeedback.Success); // OSに応じた振動/触覚フィードバック
        Initialize();
    }

    private void OnCompleteCreate() {

    }

    /// <summary>
    /// Each frame, every child moves down by 0.25 × |gravity.y| × t², and these steps add up over
    /// frames. With gravity.y = -9.81, a frame at t = 1 s moves a child about 2.45 units, and the
    /// step keeps growing.
    /// </summary>
    public void UpdateDestroyAnimation() {
        foreach (Transform t in stageRoot.transform) {
            Vector3 p = t.position;
            p.y += 0.5f * Physics.gravity.y * elapsedTime * elapsedTime * 0.5f;
            t.position = p;
        }
    }

    /// <summary>
    /// Object.Destroy takes effect later in the frame, so children can be destroyed while iterating
    /// over them.
    /// </summary>
    public void Destroy() {
        foreach (Transform t in stageRoot.transform) {
            UnityEngine.Object.Destroy(t.gameObject);
        }

        foreach (Transform t in ballRoot.transform) {
            UnityEngine.Object.Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Clears balls only; the stage stays.
    /// </summary>
    public void DestroyBallRootChildren() {
        foreach (Transform t in ballRoot.transform) {
            UnityEngine.Object.Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Row count of the table, 25, which StageController and GetRequireArrowNum use for the
    /// wraparound.
    /// </summary>
    public int GetStageNum() {
        return stageLevelData.Length;
    }
}
