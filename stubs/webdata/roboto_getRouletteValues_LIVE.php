EnemyHealthDrop|0.5
EnemyAmmoDrop|0.5
ChanceForAmmoDrop|0.2
ChanceForHealthDrop|0.2
ChanceForMagnetDrop|0.1
