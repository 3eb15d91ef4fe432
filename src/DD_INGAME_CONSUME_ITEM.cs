/// <summary>The boosts bought before a stage, in the order of the Item_Shop 'Consume' rows.</summary>
public enum DD_INGAME_CONSUME_ITEM
{
	HEALTH_UP_,
	ATTACK_UP_,
	COOLDOWN_,
}
