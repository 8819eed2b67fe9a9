/*
 * Picks this AI's shooting target with fuzzy rules. Start scales the membership curves from
 * max-health values in working memory and from the waypoint count of the "PayloadRoute" set, so it
 * must run before Execute. Execute measures distance, a threat value and health for the player and
 * for the payload. It runs each set of inputs through the three rule methods and merges the three
 * rule strengths into one score. It then writes the higher-scoring object to "shootingTarget". The
 * membership classes share the three curve shapes in Membership and differ only in which shape
 * each label uses.
 */
using System;
using System.Collections;
using UnityEngine;
using RAIN.Core;
using RAIN.Action;
using RAIN.Navigation.Waypoints;
using RAIN.Navigation;
using RAIN.BehaviorTrees;
using RAIN.Serialization;
using RAIN.Memory;

[RAINActionAttribute()]
[Serializable]
public class DecideTarget : RAINAction
{
	/// <summary>
	/// Route used twice: its waypoint count scales payload threat in Start, and Execute takes the
	/// payload's index on it.
	/// </summary>
	private WaypointSet wpset;
	private int playerMaxHealth;
	private int myMaxHealth;
	private int payloadMaxHealth;
	private DesirabilityMembership M_desirability;
	private PlayerThreatMembership M_playerThreat;
	private PayloadThreatMembership M_payloadThreat;
	private DistanceMembership M_distance;
	private PlayerHealthMembership M_playerHealth;
	private PayloadHealthMembership M_payloadHealth;
	
	public DecideTarget()
	{
		
	}

	public override void Start(AI ai)
	{
		wpset = NavigationManager.Instance.GetWaypointSet("PayloadRoute");
		var numOfWPs = wpset.Waypoints.Count;
		// These casts unbox, so each max-health item must be stored in working memory as an int.
		playerMaxHealth  = (int)ai.WorkingMemory.GetItem("playerMaxHealth");  
		myMaxHealth    = (int)ai.WorkingMemory.GetItem("myMaxHealth"); 
		payloadMaxHealth = (int)ai.WorkingMemory.GetItem("payloadMaxHealth");  


    	M_desirability = new DesirabilityMembership(25,50,75);
    	// Integer division sets the breakpoints; with myMaxHealth 100 they are 25, 50 and 75. The
    	// AI's own health is the threat scale used for the player.
    	M_playerThreat = new PlayerThreatMembership(myMaxHealth/4,myMaxHealth/2,myMaxHealth*3/4);
    	// With 10 waypoints the breakpoints are 2, 5 and 7, since 30/4 truncates to 7.
    	M_payloadThreat = new PayloadThreatMembership(numOfWPs/5,numOfWPs/2,numOfWPs*3/4);
    	// Fixed distance breakpoints: near is full at 5.37 or closer, medium peaks at 7.16 and far
    	// is full at 8.055 or beyond.
    	M_distance = new DistanceMembership(5.37f,7.16f,8.055f);
    	M_playerHealth = new PlayerHealthMembership(playerMaxHealth/4,playerMaxHealth/2,playerMaxHealth*3/4);
		M_payloadHealth = new PayloadHealthMembership(payloadMaxHealth/4,payloadMaxHealth/2,payloadMaxHealth*3/4);
		base.Start(ai);
	}
	
	public override ActionResult Execute(AI ai)
	{
	
		var player = ai.WorkingMemory.GetItem("player") as GameObject;
		var payload = ai.WorkingMemory.GetItem("payload") as GameObject;
		var enemy = ai.WorkingMemory.GetItem("myself") as GameObject;
		var myPos = enemy.transform.position;
		// The index returned for the payload's position on the route serves as its threat input,
		// so a higher index reads as more threatening.
		float payloadWp = wpset.GetNextSequentialWaypointIndex(payload.transform.position,false);
		// The as casts yield null when a component is missing, and the field access then throws,
		// so each object must carry its component.
		var ownHealth = (enemy.GetComponent(typeof(Enemy)) as Enemy).health;
		var playerHealthValue = (player.GetComponent(typeof(playerHealth)) as playerHealth).en;
		var payloadHealthValue = (payload.GetComponent(typeof(payloadHealth)) as payloadHealth).payLoadHealth;
		
		// Both distances are measured from this AI, so the same distance curves serve either
		// target.
		var distaceToPlayer = Vector3.Distance(player.transform.position,myPos);
		var distaceToPayload = Vector3.Distance(payload.transform.position,myPos);
	
		// For the player, the AI's own health is passed as the threat argument.
		var UmemP = calculateUndesirable(distaceToPlayer,ownHealth,playerHealthValue,"Player");
		var DmemP = calculateDesirable(distaceToPlayer,ownHealth,playerHealthValue,"Player");
		// The three strengths are merged as a weighted average of 12.5, 50 and 87.5. For U 0.2, D
		// 0.5 and VD 0 that gives (2.5+25)/0.7, about 39.3. If all three are 0, the division is
		// 0/0 and the score is NaN.
		var VDmemP = calculateVeryDesirable(distaceToPlayer, ownHealth,playerHealthValue,"Player");
		
		//desirability value assuming the target is the player
		var desirabilityValueforPlayer = (12.5f*UmemP+50*DmemP+VDmemP*87.5f)/(UmemP+DmemP+VDmemP);
		
		// For the payload, the route index takes the threat slot, and the "Payload" type switches
		// to payload threat and health curves.
		var UmemPay = calculateUndesirable(distaceToPayload,payloadWp,payloadHealthValue,"Payload");
		var DmemPay = calculateDesirable(distaceToPayload,payloadWp,payloadHealthValue,"Payload");
		var VDmemPay = calculateVeryDesirable(distaceToPayload,payloadWp,payloadHealthValue,"Payload");
		
		//desirability value assuming the target is the payload
		var desirabilityValueforPayload = (12.5f*UmemPay+50*DmemPay+VDmemPay*87.5f)/(UmemPay+DmemPay+VDmemPay);
		
		// The comparison is strictly greater, so a tie goes to the player. A NaN score on either
		// side also compares false, which selects the player.
		if (desirabilityValueforPayload > desirabilityValueforPlayer){
			ai.WorkingMemory.SetItem<GameObject>("shootingTarget", payload);
		}
		else {
			ai.WorkingMemory.SetItem<GameObject>("shootingTarget", player);
		}
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
	
	
	
	//will hold the main calculations.
	//getting  the highest matching value
	//@distnace = distance between the player and the tank
	//@threat = the threat by the target to the player
	//@health = health status of the triger the player
	public virtual float calculateUndesirable(float distance, float threat, float health, string type){
		// Each rule ANDs one distance, one threat and one health label with Mathf.Min, and the
		// rules are ORed by keeping the largest. Starting at 0 keeps the result at 0 or above.
		float value = 0;
		ArrayList values = new ArrayList();
		
		float far = M_distance.far(distance);
		float medium = M_distance.medium(distance);
		float near = M_distance.near(distance);
		
		float notThreatening = 0;
		float threatening = 0;
		float veryThreatening = 0;
		// These player-health defaults are replaced in both branches below. For a type other than
		// "Player" or "Payload", all three threat values stay 0, so every rule is 0 and the method
		// returns 0.
		float dying = M_playerHealth.dying(health);
		float healthy = M_playerHealth.healthy(health);
		float veryHealthy = M_playerHealth.veryHealthy(health);
		if(type == "Player"){
			notThreatening = M_playerThreat.notThreatening(threat);
			threatening = M_playerThreat.threatening(threat);
			veryThreatening = M_playerThreat.veryThreatening(threat);
			dying = M_playerHealth.dying(health);
			healthy = M_playerHealth.healthy(health);
			veryHealthy = M_playerHealth.veryHealthy(health);
		} 
		if(type == "Payload"){
			notThreatening = M_payloadThreat.notThreatening(threat);
			threatening = M_payloadThreat.threatening(threat);
			veryThreatening = M_payloadThreat.veryThreatening(threat);
			dying = M_payloadHealth.dying(health);
			healthy = M_payloadHealth.healthy(health);
			veryHealthy = M_payloadHealth.veryHealthy(health);
		}
		// Example: far 1, threatening 0.4 and healthy 0.7 give a rule strength of 0.4.
		float x = Mathf.Min(far,Mathf.Min(threatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(threatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(notThreatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(notThreatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(threatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(notThreatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(notThreatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(notThreatening,veryHealthy));
		values.Add(x);

		int i;
		
		for(i = 0; i <values.Count; i++){
			if((float)values[i] > value){
				value = (float)values[i];
			}
		}
		
		return value;	
	}


	/// <summary>
	/// Uses the same min-then-max scheme with eleven rules.
	/// </summary>
	public virtual float calculateDesirable(float distance, float threat, float health, string type){
		float value = 0;
		ArrayList values = new ArrayList();
		
		float far = M_distance.far(distance);
		float medium = M_distance.medium(distance);
		float near = M_distance.near(distance);
		
		float notThreatening = 0;
		float threatening = 0;
		float veryThreatening = 0;
		float dying = M_playerHealth.dying(health);
		float healthy = M_playerHealth.healthy(health);
		float veryHealthy = M_playerHealth.veryHealthy(health);
		if(type == "Player"){
			notThreatening = M_playerThreat.notThreatening(threat);
			threatening = M_playerThreat.threatening(threat);
			veryThreatening = M_playerThreat.veryThreatening(threat);
			dying = M_playerHealth.dying(health);
			healthy = M_playerHealth.healthy(health);
			veryHealthy = M_playerHealth.veryHealthy(health);
		} 
		if(type == "Payload"){
			notThreatening = M_payloadThreat.notThreatening(threat);
			threatening = M_payloadThreat.threatening(threat);
			veryThreatening = M_payloadThreat.veryThreatening(threat);
			dying = M_payloadHealth.dying(health);
			healthy = M_payloadHealth.healthy(health);
			veryHealthy = M_payloadHealth.veryHealthy(health);
		}
		float x = Mathf.Min(far,Mathf.Min(veryThreatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(veryThreatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(notThreatening,dying));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(veryThreatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(veryThreatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(threatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(notThreatening,dying));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(veryThreatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(threatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(threatening,veryHealthy));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(notThreatening,healthy));
		values.Add(x);

		int i;
		
		for(i = 0; i <values.Count; i++){
			if((float)values[i] > value){
				value = (float)values[i];
			}
		}
		
		return value;	
	}


	/// <summary>
	/// Eight rules, seven of which pair a threat or distance label with dying, so a low-health
	/// target mostly drives this class.
	/// </summary>
	public virtual float calculateVeryDesirable(float distance, float threat, float health, string type){
		float value = 0;
		ArrayList values = new ArrayList();
		
		float far = M_distance.far(distance);
		float medium = M_distance.medium(distance);
		float near = M_distance.near(distance);
		
		float notThreatening = 0;
		float threatening = 0;
		float veryThreatening = 0;
		float dying = M_playerHealth.dying(health);
		float healthy = M_playerHealth.healthy(health);
		float veryHealthy = M_playerHealth.veryHealthy(health);
		if(type == "Player"){
			notThreatening = M_playerThreat.notThreatening(threat);
			threatening = M_playerThreat.threatening(threat);
			veryThreatening = M_playerThreat.veryThreatening(threat);
			dying = M_playerHealth.dying(health);
			healthy = M_playerHealth.healthy(health);
			veryHealthy = M_playerHealth.veryHealthy(health);
		} 
		if(type == "Payload"){
			notThreatening = M_payloadThreat.notThreatening(threat);
			threatening = M_payloadThreat.threatening(threat);
			veryThreatening = M_payloadThreat.veryThreatening(threat);
			dying = M_payloadHealth.dying(health);
			healthy = M_payloadHealth.healthy(health);
			veryHealthy = M_payloadHealth.veryHealthy(health);
		}
		float x = Mathf.Min(far,Mathf.Min(veryThreatening,dying));
		values.Add(x);
		
		x = Mathf.Min(far, Mathf.Min(threatening,dying));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(veryThreatening,dying));
		values.Add(x);
		
		x = Mathf.Min(medium, Mathf.Min(threatening,dying));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(veryThreatening,dying));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(veryThreatening,healthy));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(threatening,dying));
		values.Add(x);
		
		x = Mathf.Min(near, Mathf.Min(notThreatening,dying));
		values.Add(x);

		int i;

		for(i = 0; i <values.Count; i++){
			if((float)values[i] > value){
				value = (float)values[i];
			}
		}
		
		return value;	
	}

}






/// <summary>
/// Payload health labels: dying is full at or below x0, healthy peaks at x1 and veryHealthy is full
/// at or above x2. With a max of 200 the breakpoints are 50, 100 and 150.
/// </summary>
[Serializable]
public class PayloadHealthMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public PayloadHealthMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float veryHealthy(float x){
		//return grade criteria
		return grade(x1, x2, x);	
	
	}
	
	public virtual float healthy(float x){
		//return  criteria
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float dying(float x){
		//return membership
		return revGrade(x0, x1, x);
	}
}



[Serializable]
public class PlayerHealthMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public PlayerHealthMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float veryHealthy(float x){
		//return membership
		return grade(x1, x2, x);	
	}
	
	public virtual float healthy(float x){
		//return  membership
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float dying(float x){
		//return membership
		return revGrade(x0, x1, x);
	}
}



/// <summary>
/// Near overlaps medium between x0 and x1, and far overlaps it between x1 and x2, so a distance can
/// belong partly to two labels.
/// </summary>
[Serializable]
public class DistanceMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public DistanceMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float near(float x){
		//return membership
		return revGrade(x0, x1, x);	
	}
	
	public virtual float medium(float x){
		//return  membership
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float far(float x){
		//return membership
		return grade(x1, x2, x);
	}
}


/// <summary>
/// Threat rises with the input: notThreatening is full at or below x0 and veryThreatening is full
/// at or above x2.
/// </summary>
[Serializable]
public class PayloadThreatMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public PayloadThreatMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float notThreatening(float x){
		//return membership
		return revGrade(x0, x1, x);
	}
	
	public virtual float threatening(float x){
		//return membership
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float veryThreatening(float x){
		//return membership
		return grade(x1, x2, x);
	}
}


[Serializable]
public class DesirabilityMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public DesirabilityMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float undesirable(float x){
		//return membership
		return revGrade(x0, x1, x);
	}
	
	public virtual float desirable(float x){
		//return membership
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float veryDesirable(float x){
		//return membership
		return grade(x1, x2, x);
	}
}


/// <summary>
/// Here the curves run the other way. veryThreatening is full when the input is at or below x0, and
/// notThreatening rises only between x1 and x2. Since the input is the AI's own health, a
/// low-health AI rates the player as very threatening.
/// </summary>
[Serializable]
public class PlayerThreatMembership : Membership{
	private float x0;
	private float x1;
	private float x2;
	
	public PlayerThreatMembership(float p0, float p1, float p2) {
		x0 = p0;
		x1 = p1;
		x2 = p2;
	}
	
	public virtual float notThreatening(float x){
		//return membership
		return grade(x1, x2, x);
	}
	
	public virtual float threatening(float x){
		//return membership
		return triangularMem(x0, x1, x2, x);
	}
	
	public virtual float veryThreatening(float x){
		//return membership
		return revGrade(x0, x1, x);
	}
}


/// <summary>
/// Three curve shapes, each returning values from 0 to 1 when the breakpoints rise in order.
/// </summary>
[Serializable]
public class Membership  {

	public Membership() { 
	}

	/// <summary>
	/// Falling shoulder: 1 at or below x0, 0 at or above x1 and linear between. With 5.37 and 7.16,
	/// an input of 6.265 gives 0.5.
	/// </summary>
	public virtual float revGrade(float x0, float x1, float x){
		if(x <= x0){
			return 1;
		}
		else{
			if(x >= x1){
				return 0;
			}
			else{
				// Equal breakpoints never reach this division, since one of the checks above has
				// already returned.
				return (-x + x1)/(x1-x0);
			}
		}
	}

	/// <summary>
	/// Triangle: 0 at or beyond x0 and x2, 1 exactly at x1, rising and then falling linearly. With
	/// 25, 50 and 75, an input of 60 takes the falling branch and gives 15/25 = 0.6.
	/// </summary>
	public virtual float triangularMem(float x0, float x1, float x2, float x){
		if(x <= x0){
			return 0;
		}
		else{
			if(x >= x2){
				return 0;
			}
			else{
				if(x == x1){
					return 1;
				}
				else{
					if(x0 < x && x < x1){
						return (x - x0)/(x1-x0);
					}
					else{
						return(-x+x2)/(x2-x1);
					}
				}
			}
		}	
	}

	/// <summary>
	/// Rising shoulder that mirrors revGrade: 0 at or below x0 and 1 at or above x1. With 7.16 and
	/// 8.055, an input of 7.6 gives about 0.49.
	/// </summary>
	public virtual float grade(float x0, float x1, float x){
		if(x <= x0){
			return 0;
		}
		else{
			if(x >= x1){
				return 1;
			}
			else{
				return (x - x0)/(x1-x0);
			}
		}
	}

}
