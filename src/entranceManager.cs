/*
 * Defines enemy entrance cells. Each entrance carries a moving direction and computes a band, 1.5
 * units either side of its position across that direction and unbounded along it. It hands the
 * band and direction to each enemy it spawns. gridMeshCreate sets the direction on the prefab
 * before cloning.
 */
using UnityEngine;

[System.Serializable]
public class entranceConstraints
{
    public float XUpper;
    public float XLower;
    public float YUpper;
    public float YLower;

    public entranceConstraints(float XUpper, float XLower, float YUpper, float YLower)
    {
        this.XUpper = XUpper;
        this.XLower = XLower;
        this.YUpper = YUpper;
        this.YLower = YLower;
    }
}

public class entranceManager : baseGrid
{
    public Vector3 movingDirection = new Vector3(0, 0, 0);
    [SerializeField] public entranceConstraints entranceConstraint;

    /// <summary>
    /// baseGrid.Start is not called, so entrances get no mine or terrain setup.
    /// </summary>
    void Start()
    {
        entranceConstraint = calcEntranceConstraint();
    }

    public GameObject spawnEnemy(GameObject spawning)
    {
        // Direction and band are written to the passed prefab and again to the instance.
        spawning.GetComponent<Enemy>().movingDirection = movingDirection;
        if (entranceConstraint == null)
        {
            entranceConstraint = calcEntranceConstraint();
        }
        spawning.GetComponent<Enemy>().entranceConstraint = entranceConstraint;

        // Enemies appear within one unit of the entrance on x and y.
        var enemy = Instantiate(spawning, transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f), Quaternion.identity);
        enemy.GetComponent<Enemy>().entranceConstraint = entranceConstraint;
        return enemy;
    }


    public entranceConstraints calcEntranceConstraint()
    {

        // For example, direction (1,0,0) at y = 2 gives Y limits 0.5 to 3.5 with X unbounded. A
        // zero direction gives an all-zero band.
        if (movingDirection.x != 0)
        {
            return new entranceConstraints(Mathf.Infinity, Mathf.NegativeInfinity, transform.position.y + 1.5f, transform.position.y - 1.5f);
        }
        else if (movingDirection.y != 0)
        {
            return new entranceConstraints(transform.position.x + 1.5f, transform.position.x - 1.5f, Mathf.Infinity, Mathf.NegativeInfinity);
        }
        else
        {
            return new entranceConstraints(0, 0, 0, 0);
        }
    }
}
