// Lays out a row of tile 1 along the top of the map and a short column down its left side.
for (var x = 0; x < 10; x++) Sender.SetTile(x, 0, 1);
for (var y = 1; y < 5; y++) Sender.SetTile(0, y, 1);
