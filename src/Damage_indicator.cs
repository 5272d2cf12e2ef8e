using UnityEngine;

/// <summary>
/// Health and armor of the player or an enemy. On the player ("Police") the saves are given, and
/// health and armor are saves.Health and saves.Armor.
/// </summary>
public class Damage_indicator : MonoBehaviour {

    public Save_score saves;
    public bool emune;// no damage while set
    private float own_health = 100;
    private float own_armor;
    private bool dead;

    public float health
    {
        get { return saves ? saves.Health : own_health; }
        set { if (saves) saves.Health = value; else own_health = value; }
    }

    public float Armor
    {
        get { return saves ? saves.Armor : own_armor; }
        set { if (saves) saves.Armor = value; else own_armor = value; }
    }

    public void apply_damage(float damage)
    {
        if (emune)
        {
            return;
        }
        if (health > 0)
        {
            dead = false;
        }
        //armor takes the damage first, the rest goes to health
        float to_health = damage > Armor ? damage - Armor : 0;
        Armor = damage > Armor ? 0 : Armor - damage;
        health = to_health > health ? 0 : health - to_health;

        if (health <= 0 && !dead)
        {
            dead = true;
            if (saves)
            {//the player dies once for each death
                PlayerPrefs.SetInt("player_dead", 1);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
