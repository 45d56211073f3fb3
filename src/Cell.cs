/*
 * Lets a cell eat nutrients, grow, replicate at 100 growth and die at -100, leaving a nutrient
 * behind. Spawning and removal go through the shared units registry. MovePathFinding steers around
 * obstacles by probing sideways with short raycasts before pushing the Rigidbody2D.
 */
using UnityEngine;

public class Cell : Unit
{
    public LayerMask obstacle;

    public bool replicate;
    public override void Eat(Nutrient nutrient)
    {
        Grow(nutrient.carbs);
        nutrient.OnRemove();
    }

    public virtual void Grow(float amount)
    {
        growth += amount;
        if(replicate)
        {
            Replicate();
        }
    }
    public virtual void Replicate()
    {
        if (growth >= 100)
        {
            // Only 100 is spent per call, so growth of 250 spawns one cell and keeps 150 for the
            // next Grow.
            growth -= 100;
            units.SpawnCell(this, id);
        }
    }

    public bool CheckForObstacle(Vector2 end)
    {
        Vector2 origin = transform.position;
        // The ray only reaches Radius(), so it detects obstacles at the cell's edge in that
        // direction, not along the whole way to end.
        RaycastHit2D hit = Physics2D.Raycast(origin, (end - origin).normalized, Radius(), obstacle);
        Debug.DrawLine(origin, (end - origin).normalized * Radius(), Color.blue);
        if (hit.collider != null)
        {
           return true;
        }
        else
        {
            return false;
        }
    }

    public void MovePathFinding()
    {
        Vector2 origin = transform.position;
        if((movingToo - origin).magnitude <= radius)
        {
            RandomMovement();
        }else
        {
            Rigidbody2D rigidBody = gameObject.GetComponent<Rigidbody2D>();
            if (CheckForObstacle(movingToo))  // if something in the way
            {
                // These turn the target position ±90° about the cell.
                Vector2 point1 = origin + (Vector2)(Quaternion.Euler(0, 0, 90) * (movingToo - origin));
                Vector2 point2 = origin + (Vector2)(Quaternion.Euler(0, 0, -90) * (movingToo - origin));

                // A coin flip decides which side is tried first, so either detour can be taken.
                if (Random.Range(0, 2) == 1)
                {
                    Vector2 temp = point1;
                    point1 = point2;
                    point2 = temp;
                }

                if (!CheckForObstacle(point1)) // if it doesnt hit go left
                {
                    rigidBody.AddForce(Movement.MoveByForce(origin, point1, speed, rigidBody.velocity));
                }
                else if (!CheckForObstacle(point2)) // if it doesnt hit go right
                {
                    rigidBody.AddForce(Movement.MoveByForce(origin, point2, speed, rigidBody.velocity));
                }
                else
                {
                    // With both sides blocked, the target becomes the current spot, so the
                    // distance check at the top can pass on a later call.
                    movingToo = origin;
                }
            }
            else
            {
                RandomMovement();
            }
        }      
    }

    public override void Die()
    {
        // Death is a threshold check, and a call with growth above -100 does nothing.
        if (growth <= -100)
        {
            units.SpawnNutrient(1, transform.position);
            units.RemoveCell(this, id);
        }
    }
    public override StaticTypes.Items GetCellType()
    {
        return StaticTypes.Items.NUTRIENT;
    }
}
