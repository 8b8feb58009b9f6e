using UnityEngine;

/// <summary>
/// On the player's bullet and rocket prefabs. A hit is reported to the soldier, helicopter or tank it
/// strikes, and the projectile is removed on any hit.
/// </summary>
public class PlayerProjectileHandler : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        // Projectiles that hit nothing are removed after 2 seconds.
        Object.Destroy(gameObject, 2.0f);
	}

	void OnCollisionEnter(Collision collision){

        GameObject target = collision.gameObject;
        if (target.tag == "SoldierEnemy")
        {
            CivilFighterEnemyScript soldier = target.GetComponent<CivilFighterEnemyScript>();
            soldier.SoldierHealth--;
            // Dies once: later hits on the falling soldier only lower its health.
            if (soldier.SoldierHealth <= 0 && !soldier.isDestroyed)
            {
                soldier.isDestroyed = true;
                target.SendMessage("InitializeDeath");
                Object.Destroy(target, 2.0f);
            }
        }
        if (target.tag == "EnemyHeli")
        {
            HelicopterMoveTo heli = target.GetComponent<HelicopterMoveTo>();
            if (heli != null && !heli.isDestroyed)
            {
                target.SendMessage("BulletHit");
                if (heli.Health <= Constants.EnemyHealth / 2)
                {
                    target.SendMessage("InitializeHeliDamageFire");
                }
                if (heli.Health <= 0)
                {
                    target.SendMessage("InitializeFullFire");
                }
            }
            HeliAI heliAI = target.GetComponent<HeliAI>();
            if (heliAI != null && !heliAI.isDestroyed)
            {
                heliAI.Health--;
                if (heliAI.Health <= 0)
                {
                    target.SendMessage("InitializeFullFire");
                }
            }
        }
        if (target.tag == "Tank")
        {
            GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().TankDestroyed();
            Object.Destroy(target);
        }
        Object.Destroy(gameObject);
	}
}
