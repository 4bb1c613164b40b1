using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Weapons, magic and drops: the hero's held weapons (a trumpet that blasts from afar, the rest
/// for close combat) and shield, a trumpet on the ground near the hero, a mage who casts magic
/// balls, a thug who drops its weapon and an aid kit, an explosive barrel, and the HUD's fire and
/// take-gun buttons, aim image and target outline.
/// </summary>
public static partial class GameScene
{
	private static void BuildWeapons(GameObject hud)
	{
		GameObject hero = GameObject.FindGameObjectWithTag("Player");
		Bone(hero, "Spine", new Vector3(0f, 1.1f, 0f));
		Inspector.Set(hero.AddComponent<Inventory>(), ("_slots", HeldWeapons(hero)));
		GameObject shield = Bone(hero, "Shield", new Vector3(-0.3f, 1.1f, 0.2f));
		shield.AddComponent<MeshRenderer>();
		shield.AddComponent<ShieldController>();

		GameObject pickup = Object.Instantiate(Resources.Load<GameObject>("trumpet"), new Vector3(2.5f, 0f, 0.5f), Quaternion.identity);
		pickup.name = "trumpet";

		Transform mage = Object.Instantiate(MagePrefab(), new Vector3(12f, 0f, 4f), Quaternion.Euler(0f, 251.6f, 0f));
		mage.name = "Mage";

		// A thug who stands still, holds a weapon and drops it and an aid kit when it dies.
		GameObject thugs = new GameObject("Thugs");
		SpawnPointNPCAsset thugPoint = NpcSpawnPoint(thugs, "ThugPoint", new Vector3(3.8f, 0f, 0f), ThugPrefab(), NpcTypes.NpcType.enemies);
		thugPoint.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
		thugPoint.throwWeapon = true;
		thugPoint.throwAidKit = true;
		Inspector.Set(thugs.AddComponent<SpawnCharacter>(), ("points", new[] { thugPoint }));

		GameObject barrel = new GameObject("ExplosiveBarrel");
		barrel.transform.position = new Vector3(5.5f, 0f, -2.5f);
		Inspector.Set(barrel.AddComponent<CapsuleCollider>(), ("m_Center", new Vector3(0f, 0.6f, 0f)), ("m_Radius", 0.4f), ("m_Height", 1.2f));
		barrel.AddComponent<MeshRenderer>();
		ExplosionDamage explosion = barrel.AddComponent<ExplosionDamage>();
		explosion.explosionRange = 4f;
		explosion.explosionDamage = 20f;
		explosion.Source = barrel;
		// The explosion waits for the barrel's fuse, an animation whose event starts it.
		explosion.enabled = false;

		Sprite fist = MapSprite("icon_fist");
		Inspector.Set(HudImage(hud, "FireButton", fist).AddComponent<FireBtnAutoImage>(), ("_fistIcon", fist), ("_fireIcon", MapSprite("icon_fire")));
		Sprite takeGun = MapSprite("icon_take_gun");
		Inspector.Set(HudImage(hud, "TakeGunButton", takeGun).AddComponent<TakeGunBtnImageSwitcher>(), ("_defIcon", takeGun));
		GameObject aim = HudImage(hud, "TargetImage", MapSprite("aim"));
		aim.GetComponent<Image>().enabled = false;
		aim.AddComponent<LineRenderer>();
		aim.AddComponent<TargetImage>();
		Inspector.Set(new GameObject("OutlineTargeting").AddComponent<OutlineTargetingObject>(),
			("baseOutlineMaterial", new Material(Shader.Find("Outline"))));
	}

	/// <summary>
	/// An enemy mage who stands still holding magic (MagicAttack); its cast animations (on the
	/// animator's layer 2) make a ball in one hand or between both.
	/// </summary>
	private static Transform MagePrefab()
	{
		return Engine.BuildAsset(() =>
		{
			Transform mage = NpcPrefab("Mage", CharacterFraction.Enemy);
			mage.GetComponent<AICharacter>().startingState = AICharacterState.None;
			TargetMarks(mage.gameObject, "mage");
			Bone(mage.gameObject, "LeftHand", new Vector3(-0.3f, 1.3f, 0.3f));
			Bone(mage.gameObject, "RightHand", new Vector3(0.3f, 1.3f, 0.3f));
			MagicAttack magic = Inspector.Set(mage.gameObject.AddComponent<MagicAttack>(),
				("_dataAniamtions", new[]
				{
					new MagicAttack.DataAniamtion { nameAnimation = "CastLeftHand", typeAnimation = MagicAttack.TypeAnimation.LEFT_HAND },
					new MagicAttack.DataAniamtion { nameAnimation = "CastRightHand", typeAnimation = MagicAttack.TypeAnimation.RIGHT_HAND },
					new MagicAttack.DataAniamtion { nameAnimation = "CastBothHands", typeAnimation = MagicAttack.TypeAnimation.BOTH_HANDS }
				}),
				("_speedMagicBall", 8f));
			magic.leftHand = HumanBodyBones.LeftHand;
			magic.rightHand = HumanBodyBones.RightHand;
			magic.prefabBall = Engine.BuildAsset(BuildMagicBall);
			mage.GetComponent<GTAThirdPersonCharacter>().currentWeapon = magic;
			return mage;
		});
	}

	/// <summary>
	/// An enemy who can hold every weapon (ThrowItems gives it one at random when its spawn point
	/// lets it drop weapons) and drops what its spawn point allows.
	/// </summary>
	private static Transform ThugPrefab()
	{
		return Engine.BuildAsset(() =>
		{
			Transform thug = NpcPrefab("Thug", CharacterFraction.Enemy);
			TargetMarks(thug.gameObject, "thug");
			Inspector.Set(thug.gameObject.AddComponent<CharInventory>(), ("_slots", HeldWeapons(thug.gameObject)));
			thug.gameObject.AddComponent<Character.ThrowItems>();
			return thug;
		});
	}

	/// <summary>
	/// What ranged weapons and magic aim at: the enemy marked as a target, its spine, and a body
	/// whose material the targeting outline swaps.
	/// </summary>
	private static void TargetMarks(GameObject enemy, string texture)
	{
		enemy.AddComponent<TargetableObject>();
		Bone(enemy, "Spine", new Vector3(0f, 1.1f, 0f));
		Bone(enemy, "Body", Vector3.zero).AddComponent<MeshRenderer>().sharedMaterial =
			new Material(Shader.Find("Standard")) { mainTexture = new Texture2D(64, 64) { name = texture } };
	}

	/// <summary>
	/// The magic ball: its glowing sphere, and the burst it shows when it hits.
	/// </summary>
	private static GameObject BuildMagicBall()
	{
		GameObject ball = new GameObject("MagicBall");
		Inspector.Set(ball.AddComponent<SphereCollider>(), ("m_IsTrigger", true), ("m_Radius", 0.3f));
		GameObject sphere = Bone(ball, "Sphere", Vector3.zero);
		sphere.AddComponent<MeshRenderer>();
		GameObject burst = Bone(ball, "Explosion", Vector3.zero);
		burst.AddComponent<ParticleSystem>();
		burst.SetActive(false);
		Inspector.Set(ball.AddComponent<MagicBall>(), ("goExplosion", burst), ("gosSheres", new[] { sphere }));
		return ball;
	}

	private static GameObject HudImage(GameObject hud, string name, Sprite sprite)
	{
		GameObject widget = new GameObject(name, typeof(RectTransform));
		widget.transform.SetParent(hud.transform);
		widget.AddComponent<Image>().sprite = sprite;
		return widget;
	}

	private static GameObject Bone(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject bone = new GameObject(name);
		bone.transform.SetParent(parent.transform);
		bone.transform.localPosition = localPosition;
		return bone;
	}

	/// <summary>
	/// The weapons a character can hold, each put away under its right hand until taken: the
	/// trumpet blasts from afar, the others hit in close combat.
	/// </summary>
	private static Inventory.WeaponSlot[] HeldWeapons(GameObject character)
	{
		GameObject hand = Bone(character, "RightHand", new Vector3(0.3f, 1.1f, 0.2f));
		GameObject trumpet = HeldWeapon<RangedWeapon>(hand, "Trumpet", 5f);
		((RangedWeapon)trumpet.GetComponent<Weapon>()).fireSpot = Bone(trumpet, "FireSpot", new Vector3(0f, 0.1f, 0.4f)).transform;
		GameObject knife = HeldWeapon<MeeleeWeapon>(hand, "Knife", 15f);
		knife.AddComponent<Knife>();
		return new[]
		{
			Slot(WeaponID.trumpet, trumpet),
			Slot(WeaponID.knife, knife),
			Slot(WeaponID.armature, HeldWeapon<MeeleeWeapon>(hand, "Armature", 20f)),
			Slot(WeaponID.baseBallRed, HeldWeapon<MeeleeWeapon>(hand, "BaseBallBat", 20f)),
			Slot(WeaponID.baseBall_nelis, HeldWeapon<MeeleeWeapon>(hand, "BaseBallBat_nelis", 25f))
		};
	}

	private static GameObject HeldWeapon<T>(GameObject hand, string name, float damage) where T : Weapon
	{
		GameObject weapon = Bone(hand, name, Vector3.zero);
		weapon.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
		weapon.AddComponent<T>().damage = damage;
		weapon.SetActive(false);
		return weapon;
	}

	private static Inventory.WeaponSlot Slot(WeaponID id, GameObject weapon)
	{
		return new Inventory.WeaponSlot { id = id, weapon = weapon.GetComponent<Weapon>() };
	}
}
