using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Lays a level's letters on the board and its words on the minimap, and answers GameManager's
    /// results, hints and undos
    /// </summary>
    public class LevelGenerator : MonoBehaviour
    {
        /// <summary>
        /// the letter sections, indexed by CURRENTGROUP; only the level's group shows
        /// </summary>
        public LetterGroups[] letterGroups;

        private GameManager gameManager;

        //the sprite of each letter
        private readonly Dictionary<char, Sprite> letterSprites = new Dictionary<char, Sprite>();

        //the level's layout
        private WordsNumberInLevel wordsNumberInLevel;

        //every letter of the board in its first order; the active ones stand along orderOfLetters
        private readonly List<LetterScript> letters = new List<LetterScript>();

        //the blocks laid for the level, removed by CloseLevel
        private readonly List<GameObject> blocks = new List<GameObject>();

        //one minimap row per word, in the content's order
        private readonly List<MiniLetterScript[]> rows = new List<MiniLetterScript[]>();
        private readonly List<bool> solvedRows = new List<bool>();

        private readonly Stack<UndoAction> undoActions = new Stack<UndoAction>();

        /// <summary>
        /// What every level needs, once: the letter sprites and the answers to GameManager's events
        /// </summary>
        public void InitEssentialArrays()
        {
            gameManager = GameManager.Instance;
            foreach (LetterGroups letterGroup in letterGroups)
            {
                foreach (Letter letter in letterGroup.wordsNumberInLevel.listOfLetters)
                {
                    letterSprites[letter.Alphabet[0]] = letter.sprite;
                }
            }
            gameManager.OnShowResults += ShowResults;
            gameManager.OnUndo += Undo;
            gameManager.OnHint += Hint;
        }

        /// <summary>
        /// Lay a new board: the words in a random order of the group's range array along the path,
        /// an empty block under each letter, and a hidden minimap row per word
        /// </summary>
        public void InitLevel(CURRENTGROUP group, string content, string[] words)
        {
            CloseLevel();
            for (int i = 0; i < letterGroups.Length; i++)
            {
                letterGroups[i].mainSectionTransform.gameObject.SetActive(i == (int)group);
                letterGroups[i].miniSectionTransform.gameObject.SetActive(i == (int)group);
            }
            LetterGroups letterGroup = letterGroups[(int)group];
            wordsNumberInLevel = letterGroup.wordsNumberInLevel;

            int[,] rangeArray = group == CURRENTGROUP.G_3 ? gameManager.G_3_rangeArray : group == CURRENTGROUP.G_4 ? gameManager.G_4_rangeArray : gameManager.G_7_rangeArray;
            int range = Random.Range(0, rangeArray.GetLength(0));
            for (int i = 0; i < words.Length; i++)
            {
                foreach (char alphabet in words[rangeArray[range, i]])
                {
                    GameObject emptyBlock = Instantiate(wordsNumberInLevel.emptyBlockLetterPrefab, letterGroup.mainSectionTransform);
                    emptyBlock.transform.localPosition = Position(letters.Count);
                    LetterScript letter = Instantiate(wordsNumberInLevel.letterBlockPrefab, letterGroup.mainSectionTransform).GetComponent<LetterScript>();
                    letter.SetUp(alphabet, letterSprites[alphabet]);
                    letters.Add(letter);
                    blocks.Add(emptyBlock);
                    blocks.Add(letter.gameObject);
                }
            }
            PlaceLetters();

            float distance = wordsNumberInLevel.miniEmptyBlockDistance;
            for (int i = 0; i < words.Length; i++)
            {
                MiniLetterScript[] row = new MiniLetterScript[words[i].Length];
                for (int j = 0; j < row.Length; j++)
                {
                    GameObject miniBlock = Instantiate(wordsNumberInLevel.miniEmptyBlockPrefab, letterGroup.miniSectionTransform);
                    miniBlock.transform.localPosition = new Vector3(j * distance, -i * distance, 0);
                    row[j] = miniBlock.GetComponent<MiniLetterScript>();
                    row[j].Alphabet = words[i][j];
                    blocks.Add(miniBlock);
                }
                rows.Add(row);
                solvedRows.Add(false);
            }
        }

        /// <summary>
        /// Remove the board and the minimap
        /// </summary>
        public void CloseLevel()
        {
            foreach (GameObject block in blocks)
            {
                Destroy(block);
            }
            blocks.Clear();
            letters.Clear();
            rows.Clear();
            solvedRows.Clear();
        }

        public void RemoveUndoActions()
        {
            undoActions.Clear();
        }

        private Vector3 Position(int index)
        {
            OrderOfLetters cell = wordsNumberInLevel.orderOfLetters[index];
            return new Vector3(cell.coordinate_X * wordsNumberInLevel.horizontalAxisDistance, cell.coordinate_Y * wordsNumberInLevel.verticalAxisDistance, 0);
        }

        /// <summary>
        /// The letters on the board stand one after another along orderOfLetters, so those after a
        /// removed letter move forward
        /// </summary>
        private void PlaceLetters()
        {
            int index = 0;
            foreach (LetterScript letter in letters)
            {
                if (letter.gameObject.activeSelf)
                {
                    letter.name = "L" + index;
                    letter.Cell = wordsNumberInLevel.orderOfLetters[index];
                    letter.transform.localPosition = Position(index++);
                }
            }
        }

        /// <summary>
        /// The drawn letters leave the board and the word's first unsolved row shows its letters
        /// </summary>
        private void ShowResults(string word)
        {
            UndoAction undoAction = new UndoAction();
            undoAction.letters = new List<LetterScript>(LetterScript.DrawnLetters);
            undoAction.miniLetters = new List<MiniLetterScript>();
            foreach (LetterScript letter in undoAction.letters)
            {
                letter.gameObject.SetActive(false);
            }
            PlaceLetters();

            for (int i = 0; i < rows.Count; i++)
            {
                if (!solvedRows[i] && new string(System.Array.ConvertAll(rows[i], mini => mini.Alphabet)) == word)
                {
                    solvedRows[i] = true;
                    for (int j = 0; j < rows[i].Length; j++)
                    {
                        rows[i][j].SetLetterSprite(letterSprites[rows[i][j].Alphabet]);
                        rows[i][j].PlayResultAnimation(j * 0.1f);
                        undoAction.miniLetters.Add(rows[i][j]);
                    }
                    break;
                }
            }
            undoActions.Push(undoAction);
        }

        /// <summary>
        /// Take back the last found word: its letters return to their places and its row hides
        /// again, but for hint letters
        /// </summary>
        private bool Undo()
        {
            if (undoActions.Count == 0)
                return false;
            UndoAction undoAction = undoActions.Pop();
            foreach (LetterScript letter in undoAction.letters)
            {
                letter.gameObject.SetActive(true);
            }
            PlaceLetters();
            foreach (MiniLetterScript miniLetter in undoAction.miniLetters)
            {
                if (!miniLetter.IsHint)
                    miniLetter.SetLetterSprite(null);
            }
            int row = undoAction.miniLetters.Count > 0 ? rows.FindIndex(r => r[0] == undoAction.miniLetters[0]) : -1;
            if (row >= 0)
                solvedRows[row] = false;
            return true;
        }

        /// <summary>
        /// Show the next hidden letter of the first unsolved row; false when none is hidden
        /// </summary>
        private bool Hint()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if (solvedRows[i])
                    continue;
                foreach (MiniLetterScript miniLetter in rows[i])
                {
                    if (!miniLetter.IsHint)
                    {
                        miniLetter.IsHint = true;
                        miniLetter.SetLetterSprite(letterSprites[miniLetter.Alphabet]);
                        miniLetter.PlayHintAnimation();
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
