/// <summary>
/// Anything that holds powers and health: Enemy, puppet and runic.
/// </summary>
public interface creature
{
    void applyPower(power p);
    bool hasPower(string pid);
    power findPowerByStr(string pid);
    void addPowerToRemove(power p);
    void heal(float amount);
    float getMaxHealth();
    void takeDamage(float amount);
    void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false);
    bool getValidity();
    bool getAccessability();
}
