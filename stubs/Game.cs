// Stands in for the game itself: only the classes, fields and methods that the plugins use. The
// fields are plain values that the host sets; each method that a plugin patches has a body of its
// own, so that the patch shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
	public static PlayerStatus Instance;
	public int maxHp = 100, maxShield;
	public float armorRatio, stamina = 100f, maxStamina = 100f;
	public bool sprinting;
	private float staminaDrainRate = 10f, staminaRegenRate = 5f, jumpDrain = 10f;

	public float GetArmorRatio() => armorRatio;

	// One frame of stamina: drained while sprinting, regenerated otherwise, and a jump costs more.
	public void Stamina()
	{
		float change = sprinting ? -staminaDrainRate : staminaRegenRate;
		if (Input.GetButtonDown("Jump"))
			change -= jumpDrain;
		stamina = Mathf.Clamp(stamina + change, 0f, maxStamina);
	}
}

public class PowerupInventory : MonoBehaviour
{
	public static PowerupInventory Instance;
	public float defenseMultiplier, strengthMultiplier = 1f, critChance, attackSpeedMultiplier = 1f, speedMultiplier = 1f;

	public float GetDefenseMultiplier() => defenseMultiplier;
	public float GetStrengthMultiplier() => strengthMultiplier;
	public float GetCritChance() => critChance;
	public float GetAttackSpeedMultiplier() => attackSpeedMultiplier;
	public float GetSpeedMultiplier() => speedMultiplier;
}

public class InventoryItem
{
	public float attackSpeed = 1f;
}

public class Hotbar : MonoBehaviour
{
	public static Hotbar Instance;
	public InventoryItem currentItem;
	private int currentActive;

	// The game's own handling: the wheel steps through slots 0 to 6.
	public void Update()
	{
		currentActive = (currentActive + 7 - Math.Sign(Input.mouseScrollDelta.y)) % 7;
		UpdateHotbar();
	}

	// Redraws the hotbar in the game; there is nothing to draw here.
	public void UpdateHotbar() { }
}

public class TextMeshProUGUI
{
	public string text = "";
}

public class InventoryStats : MonoBehaviour
{
	public TextMeshProUGUI text = new(), numbersText = new();
	public int maxHit;

	// The game's own, shorter panel.
	public void UpdateStats()
	{
		text.text = "HP\nShield";
		numbersText.text = PlayerStatus.Instance.maxHp + "\n" + PlayerStatus.Instance.maxShield;
	}

	public int FindMaxHit() => maxHit;
}

public class BuildDestruction : MonoBehaviour
{
	public bool destroyed;
	public List<BuildDestruction> connected = new();

	// Breaking a piece breaks the pieces connected to it.
	public void OnDestroy()
	{
		destroyed = true;
		foreach (BuildDestruction piece in connected)
			if (!piece.destroyed)
				piece.OnDestroy();
	}
}

public class GameManager : MonoBehaviour
{
	public int day;

	public float ChestPriceMultiplier() => 1f + 0.25f * day;
}

public class MoveCamera : MonoBehaviour
{
	public static MoveCamera Instance;
	public float fov = 80f;

	public void UpdateFov(float fov) => this.fov = fov;
}

public class CurrentSettings : MonoBehaviour
{
	public static CurrentSettings Instance;
	public float fov = 80f;
}
