using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base script for all of the units that We will control this means that the player and NPCs
/// will use this script for their basic movement
/// <br></br>
/// v0.1
/// </summary>
public class Unit : MonoBehaviour
{
    public float hunger = 100;
    public float health = 1;

    // Attack Variables
    /// <summary>
    /// The variable that holds the energy of the unit and scales its size
    /// </summary>
    public float growth = 100;
    /// <summary>
    /// The public variable that controls how strongly the unit is pushed towards its destination
    /// </summary>
    public float speed = 1;
    public float radius = 1;
    /// <summary>
    /// The public variable that controls how much the attacks will do
    /// </summary>
    public float damage = 25;
    public float sight = 10;
    /// <summary>
    /// The variable that is used to count down the cooldown of attacks
    /// </summary>
    public float cooldown = 0;
    protected float timeToLastPoint = 0;
    public float timeBetweenAttacks = 3;
    public float rateRadius = 0;
    public int id = 0;

    // Movement variables
    /// <summary>
    /// A variable that will activate or deactivate the idle they walk around aimlessly movement of the units
    /// </summary>
    public bool idleMovement = false;
    public bool attackNeutral = false;
    public Units units;
    /// <summary>
    /// The marker for which position the units are travelling too until they reach their destination
    /// </summary>
    public Vector2 movingToo = new Vector2();
    /// <summary>
    /// The holder of all the commands that the units are going to execute in order
    /// </summary>
    private Queue<Vector3> orders = new Queue<Vector3>();

    public GameObject selectionCircle;
    public bool isSelected = false;
    private void Awake()
    {
        // Computed once in Awake, so changing radius later leaves this rate stale. With radius 1
        // it is about 0.00414, so Radius() is about 1.414 at growth 100, 1 at growth 0 and about
        // 0.586 at growth -100.
        rateRadius = (Mathf.Sqrt(2) * radius - radius) / 100;
    }
    // Start is called before the first frame update
    void Start()
    {
        if(units == null)
        {
            units = FindObjectOfType<Units>();
        }
        movingToo = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Order per physics step: steer, tick the cooldown, rescale, burn energy, then check for
    /// death. Time.deltaTime inside FixedUpdate gives the fixed step length.
    /// </summary>
    private void FixedUpdate()
    {
        Move();
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
        SetSize();
        EnergyBurn(1);
        Die();
    }


    /// <summary>
    /// The private function that attacks the cell that the unit collided with
    /// </summary>
    /// <param name="collision">The collision with the target to be attacked</param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only objects carrying a Cell component are attacked; anything else hit is ignored.
        Unit obj = collision.gameObject.GetComponent<Cell>();
        if (obj != null)
        {
            if (cooldown <= 0)
            {
                Attack(obj);
            }
        }

    }

    /// <summary>
    /// Keeps attacking while the bodies stay in contact, once each time the cooldown runs out.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        Unit obj = collision.gameObject.GetComponent<Cell>();
        if (obj != null)
        {
            if (cooldown <= 0)
            {
                Attack(obj);
            }
        }
    }
    public virtual void Attack(Unit unit)
    {
        if(CheckID(unit))
        {
            // The cooldown only restarts when CheckID allows the hit.
            cooldown = timeBetweenAttacks;
            SendDamage(unit);
        }
    }
    public virtual void SendDamage(Unit unit)
    {
        unit.TakeDamage(this.damage);
    }
    public virtual bool CheckID(Unit unit)
    {
        // Units with id 0 never attack. A target with id 0 is attacked only when attackNeutral is
        // set, and units sharing an id never hit each other.
        if (unit.id != this.id && (this.attackNeutral || unit.id != 0) && this.id != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The public function that will determinewhat happens when the unit is damage. Will change massively over time
    /// </summary>
    /// <param name="damage">The damage that needs to be applied to the unit</param>
    public virtual void TakeDamage(float damage)
    {
        // Growth may go below zero; Die removes the unit at -100.
        growth -= damage;
    }
    /// <summary>
    /// A simple function that instil some life to the entities of the game
    /// </summary>
    public virtual void RandomMovement()
    {
        Vector2 posi = transform.position;
        if (idleMovement)
        {
            // A new wander point is picked on arrival, or after 20 seconds without reaching the
            // last one.
            if ((movingToo - posi).magnitude <= Radius() || timeToLastPoint > 20)
            {
                timeToLastPoint = 0;
                Vector2 point = Random.insideUnitCircle;
                // The new point lies up to ten current radii from the unit.
                point *= Random.Range(0f, Radius() * 10);
                point += posi;
                // The bounds assume a map centred on the origin, spanning half the width and
                // height each way. A point past an edge is mirrored about the unit, back into the
                // map.
                if(point.x < -(units.map.mapWidth)/2 || point.x > (units.map.mapWidth) / 2)
                {
                    point.x = 2 * posi.x - point.x;
                }
                if (point.y < -(units.map.mapHeight) / 2 || point.y > (units.map.mapHeight) / 2)
                {
                    point.y = 2 * posi.y - point.y;
                }
                // Passing false discards any queued orders.
                MoveTo(point, false);
            }
        }

    }
    /// <summary>
    /// The forward movement function that will determine if the unit has arrived to their position
    /// </summary>
    /// <returns>False if they have not arrived or true if they have</returns>
    public virtual bool MoveTo()
    {
        Vector2 posi = transform.position;
        timeToLastPoint += Time.deltaTime;
        // Needs a Rigidbody2D. Scaling the force by mass keeps the push the same for heavy and
        // light units.
        Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
        rb.AddForce(Movement.MoveByForce(posi, movingToo, speed * rb.mass, rb.velocity));
        // Arrival uses the growth-scaled radius, so bigger units count as arrived from farther
        // away.
        if ((movingToo - posi).magnitude <= Radius())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// THe overloaded function for the unit movement that determinesif the move is adding to the queue or getting rid of the queue 
    /// </summary>
    /// <param name="point">The position that the unit needs to arrive to</param>
    /// <param name="addToQueue">IF you want to add to the current queue</param>
    /// <returns>Returns true or false if the unit has arrived to the destination</returns>
    public virtual bool MoveTo(Vector3 point, bool addToQueue)
    {
        // True appends to the queue and keeps the current target. False replaces the target and
        // empties the queue.
        if(addToQueue)
        {
            orders.Enqueue(point);
        }
        else
        {
            orders.Clear();
            movingToo = point;
        }
        // This check uses the base radius rather than the growth-scaled Radius().
        if ((movingToo - new Vector2(transform.position.x,transform.position.y)).magnitude <= radius)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The function that iterates through the orders and sends the unit to relaxed movement
    /// </summary>
    public virtual void Move()
    {
        // The next order is taken only after arriving. An empty queue falls back to idle
        // wandering.
        // A wander point that is never reached is kept: RandomMovement's 20-second timeout is
        // only reached through Cell.MovePathFinding.
        if(MoveTo())
        {
            if (orders.Count > 0)
            {
                movingToo = orders.Dequeue();
            }
            else
            {
                RandomMovement();
            }
        }
    }

    public float Radius()
    { return radius + rateRadius * growth; }
    /// <summary>
    /// The visual that the unit is bigger depending on the growth
    /// </summary>
    public void SetSize()
    {
            // Scale equals Radius() on both axes, so the sprite grows with growth.
            gameObject.transform.localScale = new Vector3( Radius(), Radius(), 1);
    }
    public void SetCollider()
    {
        // Needs a CircleCollider2D on the same object.
        gameObject.GetComponent<CircleCollider2D>().radius = Radius();
    }
    public virtual void EnergyBurn(float scale)
    {
        // Only units with a nonzero id lose growth. Units with id 0 instead drop a nutrient every
        // 3 seconds, reusing the attack cooldown as the timer.
        if (id != 0)
        {
            growth -= (Time.deltaTime) * (scale);
        }
        else
        {
            if(cooldown <= 0)
            {
                units.SpawnNutrient(0, transform.position);
                cooldown += 3;
            }            
        }
    }
    public virtual void Die()
    {
        // RemoveUnit only takes the unit out of the manager's list. It runs again every step while
        // growth stays at or below -100; List.Remove of a missing entry does nothing.
        if(growth <= -100)
        {
            units.RemoveUnit(this);
        }
    }

    /// <summary>
    /// The base unit reports ITEM.
    /// </summary>
    public virtual StaticTypes.Items GetCellType()
    {
        return StaticTypes.Items.ITEM;
    }
    /// <summary>
    /// The base unit ignores nutrients.
    /// </summary>
    public virtual void Eat(Nutrient item)
    {
        return;
    }
}
