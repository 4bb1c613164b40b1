/*
 * When it starts, it finds every collider in a sphere of explosionRange around this object and
 * damages the root of each hit object once, through CarLife and CharLife, with damage that falls
 * off inversely with distance.
 */
using System.Collections.Generic;
using UnityEngine;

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

    Collider[] hitColliders = Physics.OverlapSphere(transform.position, explosionRange);
    List<Transform> damaged = new List<Transform>();

    foreach (Collider hitCollider in hitColliders)
    {
      // Several colliders can share one root, and this list makes each root take damage only once.
      if (damaged.Contains(hitCollider.transform.root))
        continue;
      damaged.Add(hitCollider.transform.root);
      if (hitCollider.transform.root.GetComponent<CarLife>())
      {
        // The distance is measured to the collider hit, not to its root, and cars take four times
        // the base figure: with explosionDamage 10 at distance 2 a car takes 10*4/2 = 20, while a
        // character takes 10/2 = 5.
        hitCollider.transform.root.GetComponent<CarLife>().TakeDamage(explosionDamage * 4.0f / Vector3.Distance(hitCollider.transform.position, transform.position), Source);
      }

      if (hitCollider.transform.root.GetComponent<CharLife>())
      {
        hitCollider.transform.root.GetComponent<CharLife>().TakeDamage(explosionDamage / Vector3.Distance(hitCollider.transform.position, transform.position), Source, 1, 0);
      }
    }
  }

  // Update is called once per frame
  void Update()
  {

  }
}
