/*
 * Runs a lights-out puzzle. Tapping a light flips it and its four orthogonal neighbours, and
 * turning every light on clears the game. Clearing saves SaveKey plus "IsCompleted" and swaps the
 * Close object for Open after a second. A paid Unlock forces every light on and follows the same
 * path. Closing the panel after the "S52Paper" flag is set starts the Mother event. Start reads
 * Lights, so CreateMatrix via GameStart must run before it.
 */
using LitJson;
using System.Collections;
using UnityEngine;

public class LightGameController : EscapeSmallGame
{
	public int GridX;

	public int GridY;

	public string SaveKey;

	public Vector2 GridSize;

	public Transform LightParent;

	public LightItem LightPrefab;

	/// <summary>
	/// Indexed [row y, column x].
	/// </summary>
	public LightItem[,] Lights;

	/// <summary>
	/// Blocks taps and repeat unlocks once a clear or unlock is under way.
	/// </summary>
	public bool IsCompleting;

	public bool IsCompleted;

	public GameObject Close;

	public GameObject Open;

	public EscapeInformation InnerInfo;

	public S52MotherTimeEventItem Mother;

	public override void GameStart()
	{
		this.CreateMatrix();
	}

	private void Start()
	{
		// Restores completion from PlayerPrefs.
		this.IsCompleted = (PlayerPrefs.GetInt(this.SaveKey + "IsCompleted", 0) == 1);
		if (!this.IsCompleted)
		{
			// A newly built grid has every light off, so this clears at once only when the grid
			// has no cells.
			if (this.CheckAllOn())
			{
				this.GameClear();
			}
			else
			{
				this.Close.SetActive(true);
				this.Open.SetActive(false);
			}
		}
		else
		{
			// Marks the game as completing so the restored grid cannot be tapped.
			this.IsCompleting = true;
			foreach (LightItem light in this.Lights)
			{
				light.IsOn = true;
			}
			this.Close.SetActive(false);
			this.Open.SetActive(true);
			((GamePanel)this.Parent).SetUnlockButton(false);
		}
	}

	public void CreateMatrix()
	{
		// Removes previous cells so rebuilding does not stack grids.
		ObjectExtends.Clear(this.LightParent);
		this.Lights = new LightItem[this.GridY, this.GridX];
		// Centres the grid on LightParent: with GridX 3 and cell width 1, startX is -1.5 + 0.5 =
		// -1, giving columns at -1, 0 and 1.
		float startX = this.GridSize.x * this.GridX / -2f + this.GridSize.x / 2f;
		float startY = this.GridSize.y * this.GridY / -2f + this.GridSize.y / 2f;
		for (int i = 0; i < this.GridY; i++)
		{
			for (int j = 0; j < this.GridX; j++)
			{
				LightItem lightItem = GameManager.Instantiate<LightItem>(this.LightPrefab);
				lightItem.transform.parent = this.LightParent;
				lightItem.transform.localPosition = new Vector3(j * this.GridSize.x + startX, i * this.GridSize.y + startY);
				((BoxCollider)lightItem.GetComponent<Collider>()).size = new Vector3(this.GridSize.x, this.GridSize.y, 1f);
				lightItem.IsOn = false;
				lightItem.X = j;
				lightItem.Y = i;
				this.Lights[i, j] = lightItem;
			}
		}
	}

	private void Update()
	{
		if (!this.IsCompleting)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = this.GameCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit raycastHit;
				// Only hits on objects carrying LightItem count as taps.
				if (Physics.Raycast(ray, out raycastHit))
				{
					LightItem lightItem = raycastHit.collider.gameObject.GetComponent<LightItem>();
					if (lightItem != null)
					{
						this.TapLight(lightItem);
					}
				}
			}
		}
	}

	/// <summary>
	/// Flips the tapped light and up to four neighbours. Off-grid neighbours are skipped, so a
	/// corner tap at (0,0) flips three lights. Completion is checked after every tap.
	/// </summary>
	public void TapLight(LightItem item)
	{
		item.IsOn = !item.IsOn;
		this.ChangeSiblingLight(item.X + 1, item.Y);
		this.ChangeSiblingLight(item.X - 1, item.Y);
		this.ChangeSiblingLight(item.X, item.Y + 1);
		this.ChangeSiblingLight(item.X, item.Y - 1);
		if (this.CheckAllOn())
		{
			this.GameClear();
		}
		GameManager.Sound.PlaySE(Sounds.se_switch3);
	}

	public void ChangeSiblingLight(int x, int y)
	{
		// Ignores coordinates outside the grid.
		if (x >= 0 && x < this.GridX && y >= 0 && y < this.GridY)
		{
			this.Lights[y, x].IsOn = !this.Lights[y, x].IsOn;
		}
	}

	public bool CheckAllOn()
	{
		// Iterates the stored array's bounds rather than GridX and GridY.
		int rows = this.Lights.GetLength(0);
		int columns = this.Lights.GetLength(1);
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				LightItem lightItem = this.Lights[i, j];
				if (!lightItem.IsOn)
				{
					return false;
				}
			}
		}
		return true;
	}

	public override void GameClear()
	{
		// Set before anything else so no further taps land during the delay.
		this.IsCompleting = true;
		((GamePanel)this.Parent).SetUnlockButton(false);
		base.StartCoroutine(this.GameClearCoroutine());
		// The achievement is unlocked only on this path, not from UnlockCoroutine.
		Singleton<AchivementController>.Instance.Unlock("CgkIjZrMlNcTEAIQFQ");
	}

	private IEnumerator GameClearCoroutine()
	{
		this.IsCompleted = true;
		// Saved before the delay, so completion persists even if the panel closes within that
		// second.
		PlayerPrefs.SetInt(this.SaveKey + "IsCompleted", 1);
		yield return new WaitForSeconds(1f);
		this.Close.SetActive(false);
		this.Open.SetActive(true);
		GameManager.Sound.PlaySE(Sounds.se_door_open);
	}

	private void GetItem()
	{
		// The sound plays only on the first pickup, before the flag is set.
		if (PlayerPrefs.GetInt("S52Paper", 0) == 0)
		{
			GameManager.Sound.PlaySE(Sounds.se_darkatmosphere);
		}
		PlayerPrefs.SetInt("S52Paper", 1);
		EscapeGameController.Instance.CallDetailPanel(this.InnerInfo);
	}

	public override void OnClosed()
	{
		base.OnClosed();
		// Starts the Mother event only if the paper was picked up and that event is not already
		// complete.
		if (PlayerPrefs.GetInt("S52Paper", 0) == 1 && !this.Mother.IsCompleted)
		{
			this.Mother.EventStart();
		}
	}

	public override void Unlock()
	{
		// The guard stops repeat calls from restarting the coroutine or tracking the purchase
		// twice.
		if (!this.IsCompleting)
		{
			this.IsCompleting = true;
			base.StartCoroutine(this.UnlockCoroutine());
			Track.OnPurchase("s52light", 1, 10);
		}
	}

	private IEnumerator UnlockCoroutine()
	{
		// Waits a second, lights every cell, and runs the clear sequence, then plays the switch
		// sound a second later.
		yield return new WaitForSeconds(1f);
		int rows = this.Lights.GetLength(0);
		int columns = this.Lights.GetLength(1);
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				LightItem lightItem = this.Lights[i, j];
				lightItem.IsOn = true;
			}
		}
		this.IsCompleting = true;
		((GamePanel)this.Parent).SetUnlockButton(false);
		base.StartCoroutine(this.GameClearCoroutine());
		yield return new WaitForSeconds(1f);
		GameManager.Sound.PlaySE(Sounds.se_switch3);
	}
}
