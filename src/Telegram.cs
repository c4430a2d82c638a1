using UnityEngine;

public class Telegram { }
