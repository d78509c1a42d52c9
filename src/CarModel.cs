/*
 * Plain record of one car's stats, each held as a string that defaults to empty, plus an unLock
 * flag.
 */
using UnityEngine;

public class CarModel
{
	public string carName=string.Empty;
	public string life=string.Empty;
    public string aSpeed = string.Empty; //加速度
    public string maxSpeed = string.Empty; //最高速度
    public string control = string.Empty; //操控
    public string price = string.Empty; //价格
    public string dMaxSpeed = string.Empty; 
    public string oilCost = string.Empty; //油耗
	public bool unLock;
}
