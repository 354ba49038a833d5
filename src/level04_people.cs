/*
 * A boarding passenger steered by a NavMeshAgent. Update reads the list's needMove and canGoPlane
 * flags to walk to the bus stop, stop in place, or walk on to the plane. Crossing the car trigger
 * moves this passenger from waiting to riding and may set off the overload explosion. EnterCar
 * then reports arrival to the bus. Crossing the plane trigger removes the passenger.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class level04_people : MonoBehaviour 
{
    Vector3 randomRange;
    Vector3 startPosition;

    level04_peopleList peopleList;
    level04_car car;
    NavMeshAgent agent;
    Level04_Panel panel;

    public bool hasEnterCar;
    public bool hasEnterPlane;
    public bool isWaitCar;
    public bool isWaitPlane;
    public bool start_gotoCar;
    public bool start_gotoPlane;

    void Awake()
    {
        // Everyone starts out waiting for the bus.
        isWaitCar = true;
        peopleList = transform.parent.GetComponent<level04_peopleList>();
         car = GameObject.Find("Car").GetComponent<level04_car>();
        agent = GetComponent<NavMeshAgent>();
        startPosition = transform.position;
        randomRange = new Vector3(Random.Range(-0.4f, 0.4f), 0, Random.Range(-0.4f, 0.4f));
    }
    private void Update()
    {
        if(peopleList.needMove)
        {
             
            if (panel == null)
            {
                panel = Singleton<UIManager>.Instance.GetPanelByType(UIType.Level04_Panel).uiBase.GetComponent<Level04_Panel>();
            }
            // Sets the stop as the destination once per boarding phase, and only while passengers
            // are not yet allowed to go to the plane.
            if (isWaitCar&&!start_gotoCar && !peopleList.canGoPlane)
            {
                start_gotoCar = true;
                agent.SetDestination(peopleList.point0);
            }

            // Riders head for the plane once EnterCar has cleared isWaitCar.
            if (!isWaitCar && peopleList.canGoPlane && !start_gotoPlane)
            {
                start_gotoPlane = true;
                agent.isStopped = false;
                agent.SetDestination(peopleList.point1);
            }
        }
        else if(!peopleList.needMove)
        {
            if (!hasEnterCar)
            {
                // Waiters who have not reached the bus are held at their own position, and their
                // start flag is cleared so the next boarding phase sends them again.
                start_gotoCar = false;
                // Any exception thrown by SetDestination is swallowed so Update carries on.
                try
                {
                    agent.SetDestination(transform.position);
                }
                catch (System.Exception)
                {

                    
                }
                if(start_gotoCar)
                {
                    agent.isStopped = true;
                }
            }
            else
            {
                // Someone who already crossed the car trigger keeps walking in even after movement
                // is switched off.
                if(hasEnterCar && isWaitCar)
                {
                    agent.isStopped = false;
                    agent.SetDestination(peopleList.point0);
                }
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "carTriggle"&&!hasEnterCar)
        {
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            hasEnterCar = true;
            // Moves one person from the waiting count to the bus count. waitPeople reaching 0
            // later means the level is won.
            peopleList.carPeople++;
            peopleList.waitPeople--;
            GetComponent<SphereCollider>().isTrigger = true;
            car.AddPeople();
            // With 17 or more boarders in one trip the bus explodes.
            if (peopleList.carPeople >= 17 && !car.isExplode)
            {
                car.Explode();
                
            }
            if(!car.isExplode)
                StartCoroutine(EnterCar());
            
        }
        if(other.name == "planeTriggle"&&hasEnterCar)
        {
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            hasEnterPlane = true;
            Destroy(gameObject);
        } 
    }
    IEnumerator EnterCar()
    {


        // Waits frame by frame until within 0.25 units of the stop or the bus explodes. Either way
        // AddCount still runs afterwards.
        while (Mathf.Abs(agent.remainingDistance)>0.25f&&!car.isExplode)
        {
            print("移动中");
            if(car.isExplode)
            {
                break;
            }
            yield return null;
        }
        agent.isStopped = true;
        car.AddCount(); 
        isWaitCar = false;
        // Parenting to the bus body, while keeping the world pose, makes the rider travel with the
        // bus.
        transform.SetParent(car.transform.GetChild(0),true);
    }
 
}
