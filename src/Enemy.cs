using UnityEngine;

/// <summary>
/// An enemy on the ImprovedEnemy base: it follows the player while the player is in its bounds,
/// takes sword and arrow damage, and casts its projectile, if it has one, while it fights.
/// </summary>
public class Enemy : ImprovedEnemy
{
	public float health = 10f;
	public float speed = 1f;
	public AudioClip hit;
	public AudioClip death;
	public GameObject projectile;
	public float castInterval = 2f;
	public float castForce = 100f;
	private float castReady;

	void Start()
	{
		source = GetComponent<AudioSource>();
		castReady = castInterval;
	}

	/// <summary>
	/// A sword hit; PlayerTopDownController sets PlayerStats.attack first.
	/// </summary>
	public void HitEnemy()
	{
		TakeDamage(PlayerStats.attack);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Arrows carry the "Attack" tag and deal the damage rolled when they were fired.
		if (other.gameObject.tag == "Attack")
		{
			TakeDamage(PlayerStats.ArrowDamage);
		}
	}

	void TakeDamage(float damage)
	{
		if (isDead)
		{
			return;
		}
		health -= damage;
		StartCoroutine(EnemyFlash());
		source.PlayOneShot(hit);
		if (health <= 0)
		{
			isDead = true;
			kills++;
			source.PlayOneShot(death);
			StartCoroutine(DelayDeath());
			StartCoroutine(DestroyEnemy());
		}
	}

	void Update()
	{
		source.volume = SettingManager.sfxChange;
		if (inBounds && !isDead)
		{
			inCombat = true;
			StartCoroutine(FindPlayer());
			transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
			if (projectile != null)
			{
				Cast();
			}
		}
	}

	void Cast()
	{
		castReady -= Time.deltaTime;
		if (castReady <= 0f)
		{
			castReady = castInterval;
			GameObject fireBall = Instantiate(projectile, transform.position, Quaternion.identity);
			Vector2 toTarget = target.position - transform.position;
			fireBall.GetComponent<Rigidbody2D>().AddForce(toTarget.normalized * castForce);
		}
	}
}
