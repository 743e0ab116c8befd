/*
 * Checks the two cube walls by holding the pointer on blocks and reading the static counters of
 * MouseHit_easy and MouseHit_Hard. The easy test clears all 45 blocks and expects each to lose its
 * hinge and fall, and the round to complete. The hard test checks that a block counts once, that
 * cylinders need a longer hold, that a released block drops, and that R restarts the scene. A
 * third test expects a fallen cube under the pointer to be pushed upward.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The cube wall, easy and hard layouts.
public class CubeWallTests
{
    /// <summary>The gaze rests on the block until the wall counts it.</summary>
    static int Knock(Game game, GameObject block, System.Func<int> count)
    {
        // Counts frames until the wall's counter changes, capped at 100, so a block that never
        // counts returns 100 instead of looping forever.
        int before = count(), frames = 0;
        var spot = block.transform.position;
        // The pointer is re-aimed every frame at the spot read once before the loop; each
        // Host.Frame lets the wall run its own checks.
        while (count() == before && frames < 100) { game.Aim(spot); Host.Frame(); frames++; }
        return frames;
    }

    [Fact]
    public void KnockingOutEveryBlockOfTheEasyWallDropsTheWalls()
    {
        using (var game = new Game("CubeWallEasyScene"))
        {
            // Flattens the 9 by 5 Cubes grid row by row into 45 blocks.
            var blocks = Enumerable.Range(0, 9).SelectMany(i => Enumerable.Range(0, 5).Select(j => MouseHit_easy.Cubes[i, j])).ToList();
            Assert.Equal(45, MouseHit_easy.cube_num);
            foreach (var block in blocks)
            {
                bool cylinder = block.name == "Cube_cylin_easy(Clone)";
                int frames = Knock(game, block, () => MouseHit_easy.clear_count);
                // On the easy wall, plain blocks count on the first frame under the pointer and
                // cylinders after 50.
                Assert.Equal(cylinder ? 50 : 1, frames);
                // 0.1 seconds after counting, the block has no hinge and is a non-kinematic body
                // under gravity.
                game.Run("wait 0.1");
                Assert.Null(block.GetComponent<HingeJoint>());
                Assert.True(block.GetComponent<Rigidbody>().useGravity && !block.GetComponent<Rigidbody>().isKinematic);
            }
            Assert.Equal(45, MouseHit_easy.clear_count);
            Assert.Equal(1, Manager.Complete_flag);
            // Clearing every block also frees Wall3.
            Assert.False(game.Get<Rigidbody>("Wall3").isKinematic);
        }
    }

    [Fact]
    public void HardBlocksCountOnceCylindersAfterThirtyFramesAndRRestarts()
    {
        using (var game = new Game("HardScene"))
        {
            // 24 by 15 gives the 360 cells the wall reports.
            var cells = Enumerable.Range(0, 24).SelectMany(i => Enumerable.Range(0, 15).Select(j => MouseHit_Hard.Cubes[i, j])).ToList();
            Assert.Equal(360, MouseHit_Hard.cube_num);
            var block = cells.First(c => c.name == "Cube_hard(Clone)");
            // A plain block counts on the first frame; keeping the pointer on it for another 0.1
            // seconds leaves the count at 1.
            Assert.Equal(1, Knock(game, block, () => MouseHit_Hard.clear_count));
            game.Aim(block.transform.position);
            game.Run("wait 0.1");
            Assert.Equal(1, MouseHit_Hard.clear_count);
            var cylinder = cells.First(c => c.name == "Cube_cylin_hard(Clone)");
            // The hard cylinder needs 30 frames, against 50 on the easy wall.
            Assert.Equal(30, Knock(game, cylinder, () => MouseHit_Hard.clear_count));
            Assert.Equal(2, MouseHit_Hard.clear_count);
            // Released, the cylinder drops: the hops it got while held are gone with the joint.
            float held = cylinder.transform.position.y;
            // Moving the pointer to the corner releases the cylinder; within 0.3 seconds its hinge
            // is gone and it sits lower than while held.
            game.Run("mouse 0 0", "wait 0.3");
            Assert.Null(cylinder.GetComponent<HingeJoint>());
            Assert.True(cylinder.transform.position.y < held);
            Assert.Equal(0, Manager.Complete_flag);
            // R reloads HardScene: the counter is back at 0 and the earlier block is destroyed, so
            // it compares equal to null.
            game.Run("key R", "wait 0.1");
            Assert.Equal("HardScene", SceneManager.GetActiveScene().name);
            Assert.Equal(0, MouseHit_Hard.clear_count);
            Assert.True(block == null);
        }
    }

    [Fact]
    public void AFallenCubeUnderThePointerHops()
    {
        using (var game = new Game("HardScene"))
        {
            var cube = MouseHit_Hard.Cubes[0, 14];
            var body = cube.GetComponent<Rigidbody>();
            // The cube is made a free body at rest and placed at (5, 0.5, 0) before the pointer is
            // aimed at it.
            body.useGravity = true;
            body.isKinematic = false;
            cube.transform.position = new Vector3(5, 0.5f, 0);
            body.velocity = Vector3.zero;
            game.Aim(cube.transform.position);
            Host.Frame();
            // A single frame under the pointer gives it an upward speed between 1.2 and 1.5.
            Assert.InRange(body.velocity.y, 1.2f, 1.5f);
        }
    }
}
