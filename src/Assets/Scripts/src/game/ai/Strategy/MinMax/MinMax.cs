/*
 * Scores a game tree recursively. Each node is evaluated for both sides, and a leaf takes a signed
 * evaluation. An inner node gets its children from the child specification method, recurses into
 * them with the symbol flipped and the depth reduced by one, and keeps the smallest child score on
 * the player's turn or the largest otherwise. The tree is stored in the nodes themselves, so the
 * returned root carries its scored children.
 */
using Assets.Scripts.src.game.ai.Strategy.MinMax;
using System.Linq;

namespace Assets.Scripts.src.game.ai.Strategy.MinMax
{
    public class MinMax
    {
        private readonly int m_NumberOfoptions;
        private readonly int m_SymbolsToWin;
        private readonly int m_player;
        private readonly IMinMaxEvaluationFunction m_playerEvaluationFunction;
        private readonly INodeChildrenSpecificationMethod m_childrenSpecificationMethod;

        public MinMax(int numberOfOptions,
                      int symbolsToWin, 
                      int player,
                      IMinMaxEvaluationFunction evaluationFunction, 
                      INodeChildrenSpecificationMethod childrenSpecificationMethod)
        {
            m_NumberOfoptions = numberOfOptions;
            m_SymbolsToWin = symbolsToWin;
            m_player = player;
            m_playerEvaluationFunction = evaluationFunction;
            m_childrenSpecificationMethod = childrenSpecificationMethod;
        }

        public bool IsPlayerTurn(int symbol)
        {
            return m_player == symbol;
        }

        public Node ProcessNode(Node node, int playerType, int depth, float alpha, float beta)
        {
            float playerScore = m_playerEvaluationFunction.Evaluate(node._PlayerBoardState, m_SymbolsToWin, m_player);
            // Both scores are read from _PlayerBoardState, once for m_player and once for its
            // reversed symbol.
            float oponentScore = m_playerEvaluationFunction.Evaluate(node._PlayerBoardState, m_SymbolsToWin, BoardHelper.ReverseSymbol(m_player));

            // Recursion stops at depth 0, on a full board, or once the two scores together reach
            // the evaluator's maximum, such as 10^5 for five in a row with
            // PowerDecadesPointsForWinFunction.
            if (depth == 0 || node._IsTerminalNode || (playerScore + oponentScore >= m_playerEvaluationFunction.GetMaximumValue(m_SymbolsToWin)))
            {
                // Leaf scores are seen from the engine's side: its own score on its turn, and the
                // negated opponent score otherwise.
                node._Score = IsPlayerTurn(playerType) ? playerScore : -oponentScore;
                return node;
            }

            float score = -1 * node._Score;

            if (!node._Children.Any())
            {
                // The returned list is not used; the loop below reads node._Children, which the
                // method fills in place.
                m_childrenSpecificationMethod.GetChildren(node, IsPlayerTurn(BoardHelper.ReverseSymbol(playerType)), BoardHelper.ReverseSymbol(playerType), m_NumberOfoptions, m_SymbolsToWin);
            }

            foreach (var child in node._Children)
            {
                Node processedChild = ProcessNode(child, BoardHelper.ReverseSymbol(playerType), depth - 1, alpha, beta);
                if (IsPlayerTurn(playerType))
                {
                    score = score > processedChild._Score ? processedChild._Score : score;
                }
                else
                {
                    score = score < processedChild._Score ? processedChild._Score : score;
                }
            }
            node._Score = score;
            return node;
        }
    }
}
