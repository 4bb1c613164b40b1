using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals damage once, when the object starts, to everything inside explosionRange.
/// </summary>
public class ExplosionDamage : MonoBehaviour
{
  public float explosionRange;
  public float explosionDamage;

  public GameObject Source;

  // Use this for initialization
  void Start()
  {
    if (Source == null)
      Source = gameObject;

    // Damage falls off as 1/distance. With explosionDamage 100 at distance 2, a car takes 200 and
    // a character takes 50. Colliders closer than 1 unit take more than the base value.
    Collider[] zombiemassive = Physics.OverlapSphere(transform.position, explosionRange);
    List<Transform> damaged = new List<Transform>();

    foreach (Collider zmB in zombiemassive)
    {
      if (damaged.Contains(zmB.transform.root))
        continue;
      damaged.Add(zmB.transform.root);
      if (zmB.transform.root.GetComponent<CarLife>())
      {
        zmB.transform.root.GetComponent<CarLife>().TakeDamage(explosionDamage * 4.0f / Vector3.Distance(zmB.transform.position, transform.position), Source);
      }

      if (zmB.transform.root.GetComponent<CharLife>())
      {
        zmB.transform.root.GetComponent<CharLife>().TakeDamage(explosionDamage / Vector3.Distance(zmB.transform.position, transform.position), Source, 1, 0);
      }
    }
  }

  // Update is called once per frame
  void Update()
  {

  }
}
