/*
 * A projectile that stays still until thrown, then moves along its direction each frame. It
 * destroys itself once its lifetime passes, counted from spawn rather than from the throw. After
 * Throw, the first trigger contact with a collider whose root is not the owner damages any
 * CharLife on that root. It then disables the sphere collider, hides the sphere objects, shows the
 * explosion, and schedules its destruction five seconds later.
 */
using UnityEngine;

public class MagicBall : MonoBehaviour {

    [SerializeField]
	private float _damage = 10f;

    [SerializeField]
	private Vector3 _direction = Vector3.forward;

    [SerializeField]
	private float _speed = 1f;

    [SerializeField]
	GameObject goExplosion;

    [SerializeField]
	GameObject[] gosSheres;

    float timeDestroy = 10f;
    bool isThrow = false;
    float lastTime;

    Transform _self;
	
    bool _isAccessTrigger;

    void StateGos(bool state) {
        foreach (GameObject item in gosSheres)
        {
            item.SetActive(false);
        }
    }

	void Update () {
        if(isThrow) {
            transform.Translate(_direction * Time.deltaTime * _speed);
        }

        lastTime += Time.deltaTime;
        if(lastTime >= timeDestroy) {
            Destroy(gameObject);
        }
	}

	public void Throw(Vector3 direction, float speed, Transform self, float lifeTime) {
        _direction = direction;
        _speed = speed;
        isThrow = true;
        timeDestroy = lifeTime;
        _self = self;
        _isAccessTrigger = true;
    }

	private void OnTriggerEnter(Collider collision) {
        if(collision.transform.root != _self && _isAccessTrigger) {
            CharLife charLife = collision.transform.root.GetComponent<CharLife>();
            if(charLife) {
                charLife.TakeDamage(_damage, _self.gameObject, 0.3f, 0f);
            }
            Explosion();
            Destroy(gameObject, 5f);
        }
	}

    private void Explosion() {
        GetComponent<SphereCollider>().enabled = false;
        StateGos(false);
        goExplosion.SetActive(true);
    }
}
