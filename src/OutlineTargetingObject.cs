/*
 * Outlines the player's current battle target by swapping its renderers' materials for copies of
 * baseOutlineMaterial. Work runs every half second from Start: until a tagged Player with a
 * GTAThirdPersonCharacter is found it only looks for one, then it outlines BattleTarget when that
 * is set and restores the stored materials once the target is gone. Switching to a different
 * target restores the old one before the new one is outlined.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;

public class OutlineTargetingObject : MonoBehaviour 
{
    [SerializeField]
    Material baseOutlineMaterial;

    GTAThirdPersonUserControl _playerUserController;
	GTAThirdPersonCharacter _playerPersonal;

	Transform _outlinedObj;
	List<OutlinedMeshes> _outlinedMeshesList = new List<OutlinedMeshes>();
	List<Material> _outlineMaterials = new List<Material>();

	void Start()
    {
		InvokeRepeating ("Work", 0, 0.5f);
	}

    void Work()
    {
        if (_playerPersonal == null)
        {
            if (GameObject.FindGameObjectWithTag ("Player") && GameObject.FindGameObjectWithTag ("Player").GetComponent<GTAThirdPersonCharacter> ()) {
                _playerPersonal = GameObject.FindGameObjectWithTag ("Player").GetComponent<GTAThirdPersonCharacter> ();
                _playerUserController = _playerPersonal.GetComponent<GTAThirdPersonUserControl> ();
            }

            return;
        }


		if (_playerUserController.BattleTarget != null)
        {
            ActivateOutline(_playerUserController.BattleTarget);
        }
        else if (_outlinedObj != null)
        {
            DeactivateOutline();
        }
	}

    void ActivateOutline(Transform target)
    {
        if (_outlinedObj == null)
        {
            InitOutline(target);
        }
        else
        {
            // Only a different object triggers the restore and re-init; the same target keeps its
            // outline untouched across ticks.
            if (_outlinedObj.GetInstanceID() != target.GetInstanceID())
            {
                DeactivateOutline();
                InitOutline(target);
            }
        }
    }

    void DeactivateOutline()
    {
		// Renderers go back to the shared materials recorded in InitOutline; the outline copies
		// stay alive until the next InitOutline destroys them.
		_outlinedObj = null;
		foreach (OutlinedMeshes outlineMesh in _outlinedMeshesList)
        {
			outlineMesh.RendMesh.sharedMaterial = outlineMesh.BaseMaterial;
		}
		_outlinedMeshesList.Clear ();
	}

    void InitOutline(Transform target)
    {
		// The original shared materials are stored before they are replaced so they can be put
		// back. The copies made for the last target, whose renderers may be gone with it, go first.
		foreach (Material outlineMaterial in _outlineMaterials)
			Destroy (outlineMaterial);
		_outlineMaterials.Clear ();
		_outlinedMeshesList.Clear ();
		_outlinedObj = target;
		foreach (Renderer rend in target.GetComponentsInChildren<Renderer>()) {
			_outlinedMeshesList.Add (new OutlinedMeshes (rend, rend.sharedMaterial));
			// The template takes each renderer's texture just before it is copied, so each copy
			// carries the texture of the material it replaces.
			baseOutlineMaterial.mainTexture = rend.sharedMaterial.mainTexture;
			rend.material = new Material (baseOutlineMaterial);
			// After the assignment above, sharedMaterial returns the new copy, so this records the
			// copy for destruction later.
			_outlineMaterials.Add (rend.sharedMaterial);
		}
	}

	/// <summary>
	/// Pairs a renderer with the shared material it had before outlining, which is what
	/// DeactivateOutline puts back.
	/// </summary>
	private struct OutlinedMeshes
    {
		private Renderer _rendMesh;
		private Material _baseMaterial;

		public OutlinedMeshes(Renderer renderMesh, Material baseNaterial)
        {
			_rendMesh = renderMesh;
			_baseMaterial = baseNaterial;
		}

		public Renderer RendMesh
        {
			get { return _rendMesh; }
		}

		public Material BaseMaterial
        {
			get { return _baseMaterial; }
		}
	}
}
