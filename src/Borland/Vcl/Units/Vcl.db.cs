using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{

    public sealed class DBCommon
    {
        internal static readonly TCANOperator[] ReverseOperator =
                        { TCANOperator.coEQ,
                          TCANOperator.coNE,
                          TCANOperator.coLT,
                          TCANOperator.coGT,
                          TCANOperator.coLE,
                          TCANOperator.coGE };
        internal static readonly ushort BoolFalse = 0;
        internal static readonly TCANOperator[] LogicalOperators =
                        { TCANOperator.coEQ,
                          TCANOperator.coNE,
                          TCANOperator.coGE,
                          TCANOperator.coLE,
                          TCANOperator.coGT,
                          TCANOperator.coLT };
        internal static readonly TCANOperator[] ArithOperators =
                        { TCANOperator.coADD,
                          TCANOperator.coSUB,
                          TCANOperator.coMUL,
                          TCANOperator.coDIV };

        static DBCommon()
        {
            EnsureInitialized();
        }

        //---------------------------------------------------------------------------
        //
        //  Function: MatchKeywordToken
        //
        //  Purpose: Search for a token in SQL string
        //
        //   Inputs:
        //      SQL: where to look for token
        //
        //   Inputs/outputs
        //      pos: position of the current character relative to start of the sql string
        //      Str: contains string from current position upon entry of function;  if match occurs, is located below upon exit().
        //               string is incremented by any leading spaces prior to match and by the sought-for token
        //
        //  (return): Returns true if seek token was found
        //
        //
        internal static bool MatchKeywordToken([In] ref Borland.Vcl.SqlTokenScanState b, [In] ref int p, string Value, ref string Str)
        {
            // Peeks one token ahead using a copy of the position; p and Str change only on a
            // match, so a failed match consumes nothing.
            bool Result;
            int oldp;
            string s;

            oldp = p;
            // Section and case option come from the caller's scan state, so the lookahead token is
            // classified the same way the main scan would.
            Borland.Vcl.Units.DBCommon.NextSQLTokenEx(b.SQL, ref oldp, out s, b.CurSection, b.idOption);
            Result = Borland.Vcl.Units.SysUtils.CompareText(Value, s) == 0;
            if (Result)
            {
                // Matched keyword is appended with a space, e.g. "IS" becomes "IS NULL".
                Str = Str + " " + s;
                p = oldp;
            }

            return Result;
        } // MatchKeywordToken
        //
        // Function: ClassifyToken
        // Purpose: Determines the type of the given token string, using the current section of the SQL statement to
        //   insert it's meaning for the querry.  For example "*" is stAllFields if were currently in a CUR.stSelect section,
        //    otherwise, it would be an Arithmetic token indicating a multiply.
        //
        //   Inputs:
        //      p: current character position within SQL
        //      Str: string we are evaluating to see what type of token it is
        //      CurSection:  Indicates the current section of the SQL string.  This helps disambiguate meanings of certain tokens.
        //
        //  (return):
        //      Returns the type of token we believe the string to be.
        //  Most tokens are evaluated by their value; however, when the value is ambiguous - we look for possible other tokens
        //  to disambiguate it's meaning..
        internal static Borland.Vcl.TSQLToken ClassifyToken([In] ref int p, [In] ref Borland.Vcl.SqlTokenScanState b, ref string Str)
        {
            Borland.Vcl.TSQLToken Result;
            string Tok;
            int oldp;

            // A null token is treated as empty and yields stEnd.
            String stmp = Str;
            if ((stmp?.Length ?? 0) == 0)
            { // Zero length string
                Result = Borland.Vcl.TSQLToken.stEnd;
            }
            else if (Str == "*" && b.CurSection == Borland.Vcl.TSQLToken.stSelect)
            {
                Result = Borland.Vcl.TSQLToken.stAllFields;
            }
            else if (b.DotStart)
            {
                Result = Borland.Vcl.TSQLToken.stFieldName;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("DISTINCT", Str) == 0 && b.CurSection == Borland.Vcl.TSQLToken.stSelect)
            {
                Result = Borland.Vcl.TSQLToken.stDistinct;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("ASC", Str) == 0 || Borland.Vcl.Units.SysUtils.CompareText("ASCENDING", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stAscending;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("DESC", Str) == 0 || Borland.Vcl.Units.SysUtils.CompareText("DESCENDING", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stDescending;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("SELECT", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stSelect;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("AND", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stAnd;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("OR", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stOr;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("LIKE", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stLike;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("IS", Str) == 0)
            {
                // IS consumes following NULL or NOT NULL; a lone IS, or IS NOT not followed by
                // NULL, restores p and Str so the lookahead leaves no trace.
                if (Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "NULL", ref Str))
                {
                    Result = Borland.Vcl.TSQLToken.stIsNull;
                }
                else
                {
                    // Saved before trying NOT, because the first match already advances p and
                    // extends Str even if NULL then fails.
                    oldp = p;
                    Tok = Str;
                    if (Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "NOT", ref Str) && Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "NULL", ref Str))
                    {
                        Result = Borland.Vcl.TSQLToken.stIsNotNull;
                    }
                    else
                    {
                        p = oldp;
                        Str = Tok;
                        Result = Borland.Vcl.TSQLToken.stValue;
                    }
                }
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("FROM", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stFrom;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("WHERE", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stWhere;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("GROUP", Str) == 0 && Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "BY", ref Str))
            {
                Result = Borland.Vcl.TSQLToken.stGroupBy;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("HAVING", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stHaving;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("UNION", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stUnion;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("PLAN", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stPlan;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("FOR", Str) == 0 && Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "UPDATE", ref Str))
            {
                Result = Borland.Vcl.TSQLToken.stForUpdate;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("ORDER", Str) == 0 && Borland.Vcl.Units.DBCommon.MatchKeywordToken(ref b, ref p, "BY", ref Str))
            {
                Result = Borland.Vcl.TSQLToken.stOrderBy;
            }
            else if (Borland.Vcl.Units.SysUtils.CompareText("NULL", Str) == 0)
            {
                Result = Borland.Vcl.TSQLToken.stValue;
            }
            else if (b.CurSection == Borland.Vcl.TSQLToken.stFrom)
            {
                Result = Borland.Vcl.TSQLToken.stTableName;
            }
            else
            {
                Result = Borland.Vcl.TSQLToken.stFieldName;
            }

            return Result;
        } // ClassifyToken
          //
          //  Function: NormalizeIdentifier
          //
          //  Purpose: depending on desired case-sensitivity (if any),
          //      Set appropriate case of a string
          //
          //   Inputs:
          //      TokenType: Type of the current token
          //      Token: current token
          //      idOption: desired case_sensitivity.
          //
          //   Inputs/outputs
          //      Token: Token, with desired case changes
          //
          //  (return): none
          //
          //
        internal static void NormalizeIdentifier(Borland.Vcl.TSQLToken TokenType, ref string Token, Borland.Vcl.IDENTIFIEROption IdOption)
        {
            // Only identifiers are recased; keywords, values and numbers keep their text.
            // idMixCase and other options leave the token as written.
            if (TokenType == Borland.Vcl.TSQLToken.stTableName || TokenType == Borland.Vcl.TSQLToken.stFieldName)
            {
                switch (IdOption)
                {

                    case Borland.Vcl.IDENTIFIEROption.idMakeLowerCase:
                        {
                            System.String tmpvar;
                            System.String srcvar = Token;
                            // Null input becomes "" so callers always get a non-null identifier
                            // back.
                            if (!string.IsNullOrEmpty(srcvar))
                            {
                                tmpvar = srcvar.ToLower();
                            }
                            else
                            {
                                tmpvar = "";
                            }
                            Token = tmpvar;
                            break;
                        }

                    case Borland.Vcl.IDENTIFIEROption.idMakeUpperCase:
                        {
                            System.String tmpvar;
                            System.String srcvar = Token;
                            if (!string.IsNullOrEmpty(srcvar))
                            {
                                tmpvar = srcvar.ToUpper();
                            }
                            else
                            {
                                tmpvar = "";
                            }
                            Token = tmpvar;
                            break;
                        }
                } /* switch */
            }

        } // NormalizeIdentifier

        //
        //  Function: MarkTokenStart
        //
        //  Purpose:  We call this after determining if we're in the middle of a token, this sets mark the location where the token
        //  begins (TokenStart)  for use later in seeing just what type of token it is (as well as to later compute token length)
        //
        //   Inputs:
        //      p:  position of current character within the SQL
        //
        //   Inputs/outputs
        //      Result: If Result.TokenStart is zero, assign our position to this.
        //
        //  (return): none
        //
        //
        internal static void MarkTokenStart([In] ref int p, [In] ref Borland.Vcl.SqlTokenScanState b)
        {

            // TokenStart starts at -1 and positions are 1-based, so any value of 0 or less means
            // no token has begun; only the first character sets it.
            if (b.TokenStart <= 0)
            {
                b.TokenStart = p;
            }
        }

        //---------------------------------------------------------------------------
        //
        //  Function: NextSQLTokenEx
        //
        //  Purpose: Scan SQL, returning next token; increments position (p parameter) past current token.
        //
        //   Inputs:
        //      SQL: SQL to scan
        //      CurSection:  Indicates the last section of the SQL string we saw, we pass this along for the use in
        //              helping to determine meanings, for example "*" is stAllFields if within a stSelect
        //      idOption:  indicates whether we should return the token in it's original form, or in a particular case
        //
        //  Input/Output: p
        //          starting position of next token, and also is incremented past this token
        //
        //  Out Parameter: Token
        //      the next token (case is in whatever form we see it in the SQL passed in.
        //
        //  (return): (TSQLToken)
        //      a type value indicating what kind of token Token is.
        //
        static public Borland.Vcl.TSQLToken NextSQLTokenEx([In] string SQL, ref int p, out string Token, Borland.Vcl.TSQLToken CurSection, Borland.Vcl.IDENTIFIEROption idOption)
        {
            Borland.Vcl.TSQLToken Result;
            Borland.Vcl.SqlTokenScanState b;
            char tc;
            int l, s;
            System.String cs, cs2;
            int pos;

            // Fresh state per call: DotStart and TokenStart do not carry over between tokens, so a
            // dot seen in one call does not affect the next.
            b.idOption = idOption;
            b.CurSection = CurSection;
            b.SQL = SQL;
            b.TokenStart = -1;
            b.DotStart = false;

            l = b.SQL?.Length ?? 0;
            // Positions are 1-based, hence SQL[p - 1]; p == l + 1 means end of input.
            while (p <= l)
            {
                // A null SQL gives l = 0, so the loop is skipped and stEnd is returned.
                switch (b.SQL[p - 1])
                { // Case
                    case '"':
                    case '\'':
                    case '`': /* quoted string */
                        MarkTokenStart(ref p, ref b);
                        tc = b.SQL[p - 1];
                        s = p;
                        do
                        {
                            p++;
                        } while ((p <= l) && (b.SQL[p - 1] != tc)); // while
                        if (p > l)
                        { // No closing quote: step past the opening quote and continue scanning
                            // An unclosed quote is not a token: scanning resumes one past the
                            // opening quote, and TokenStart stays set so the rest joins one token.
                            p = s; p++;
                        }
                        else
                        { // Have ending quote; part of a literal character string.
                            p++;
                            // Substring spans from TokenStart to just past the closing quote, so
                            // any text begun before the quote is included before dequoting.
                            cs = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                            pos = 1;
                            cs2 = Borland.Vcl.Units.SysUtils.DequotedStr(cs, tc, ref pos);
                            Token = cs2;

                            if (b.DotStart)
                            { // Quoted item after a dot?  It is a field name!
                                Result = Borland.Vcl.TSQLToken.stFieldName;
                            }
                            else if (p <= l && b.SQL[p - 1] == '.')
                            { // quoted token followed by a dot?  Must be a table name!
                                Result = Borland.Vcl.TSQLToken.stTableName;
                            }
                            else
                            { // Not followed by a dot, - must be a value.
                                Result = Borland.Vcl.TSQLToken.stValue;
                            }
                            return Result;
                        } // if
                        break;
                    case '/':
                        { // differentiate from divide
                            MarkTokenStart(ref p, ref b);
                            p++;
                            // A lone '/' at the end or followed by anything else is just part of a
                            // word; TokenStart is already marked.
                            if (p <= l)
                            {
                                tc = b.SQL[p - 1];
                                if (tc == '*' ||
                                     tc == '/')
                                {
                                    // comment!
                                    if (b.SQL[p - 1] == '*')
                                    {
                                        // block comment, find end of block
                                        do
                                        {
                                            p++;
                                        } while ((p <= l) && (b.SQL[p - 1] != '*' || (p >= l || b.SQL[p + 1 - 1] != '/')));
                                        if (p <= l)
                                        {
                                            p = p + 2;
                                        }
                                    }
                                    else
                                    { // comment is a // comment, find end of line
                                        // A line comment stops before the line break, which the
                                        // next call skips as a separator.
                                        while (((p <= l) && (b.SQL[p - 1] != '\r') && (b.SQL[p - 1] != '\n')))
                                        {
                                            p++;
                                        } // while
                                    } // if/else
                                    Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                                    Result = Borland.Vcl.TSQLToken.stComment;

                                    return Result;
                                } // if
                            } // if
                        } // case
                        break;
                    case '\n':
                    case '\r':
                    case ' ':
                    case '(':
                    case ',': /* separator */
                        // A separator ends a pending word; p stays on the separator, and
                        // ClassifyToken may move p further when it matches lookahead keywords.
                        if (b.TokenStart > 0)
                        {
                            Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                            Result = Borland.Vcl.Units.DBCommon.ClassifyToken(ref p, ref b, ref Token);
                            Borland.Vcl.Units.DBCommon.NormalizeIdentifier(Result, ref Token, b.idOption);
                            return Result;
                        }
                        else
                        {
                            // With no word pending, runs of separators are skipped together; '('
                            // and ',' never become tokens of their own.
                            while ((p <= l) && ((b.SQL[p - 1] == '\n') || (b.SQL[p - 1] == '\r') || (b.SQL[p - 1] == ' ') || (b.SQL[p - 1] == '(') || (b.SQL[p - 1] == ',')))
                            {
                                p++;
                            } // while
                        } // if/else
                        break;
                    case '.': // punct
                        // A word followed by a dot is returned as a table name with p left on the
                        // dot; a leading dot is consumed and flags the next word as a field name.
                        if (b.TokenStart > 0)
                        {
                            Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                            Result = Borland.Vcl.TSQLToken.stTableName;
                            Borland.Vcl.Units.DBCommon.NormalizeIdentifier(Result, ref Token, b.idOption);
                            return Result;
                        }
                        else
                        {
                            b.DotStart = true;
                            p++;
                        }
                        break;
                    case '<':
                    case '=':
                    case '>': /* predicate */
                        // Characters '<', '=' and '>' are consecutive, so the range test groups
                        // runs such as "<=" or "<>" into one predicate. Inside a word they are
                        // absorbed into it.
                        if (b.TokenStart < 1)
                        {
                            b.TokenStart = p;
                            while (p <= l && ((b.SQL[p - 1] >= '<' && b.SQL[p - 1] <= '>')))
                                p = p + 1;
                            Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                            Result = Borland.Vcl.TSQLToken.stPredicate;
                            return Result;
                        }
                        else
                        {
                            p++;
                        }
                        break;
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        // A digit starts a number only at a token start, so "t1" stays one word;
                        // dots are allowed, so "1.2.3" is a single stNumber token.
                        if (b.TokenStart < 1)
                        {
                            b.TokenStart = p;
                            while (p <= l && ((b.SQL[p - 1] == '.') || ((b.SQL[p - 1] >= '0') && (b.SQL[p - 1] <= '9'))))
                                p = p + 1;
                            Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                            Result = Borland.Vcl.TSQLToken.stNumber;
                            return Result;
                        }
                        else
                        {
                            p++;
                        }
                        break;
                    default: /* anything else */
                        MarkTokenStart(ref p, ref b);
                        p++;
                        break;
                } /* switch */
            } // while

            // End of input with a word pending classifies it the same way a separator would.
            if (b.TokenStart > 0)
            {
                Token = b.SQL.Substring(b.TokenStart - 1, p - b.TokenStart);
                Result = Borland.Vcl.Units.DBCommon.ClassifyToken(ref p, ref b, ref Token);
                Borland.Vcl.Units.DBCommon.NormalizeIdentifier(Result, ref Token, b.idOption);
            }
            else
            {
                Result = Borland.Vcl.TSQLToken.stEnd;
                Token = "";
            }
            return Result;
        } // NextSQLTokenEx
          //
          //  Function: GetTableNameFromSQL
          //
          //  Purpose:   Return the first table name of the FROM section of a query statement,
          //      in its original case.
          //  Inputs:
          //      SQL: Actual query language statement
          //
          //  (return):
          //      Result: the first table name in the FROM section.
          //
        static public string GetTableNameFromSQL([In] string SQL)
        {
            string Result; ;

            Result = Borland.Vcl.Units.DBCommon.GetTableNameFromSQLEx(SQL, Borland.Vcl.IDENTIFIEROption.idMixCase);
            return Result;
        } // GetTableNameFromSQL
          //
          //  Function: GetTableNameFromSQLEx
          //
          //  Purpose:   Return the first table name of the FROM section of a query statement.
          //      when we encounter two tokens "FROM" we know the next token is the table name.
          //
          //  note:Querries statements can reference table names in several areas.  This subroutine currently
          //  merely finds the first table name listed in the FROM section.
          //
          //    when we encounter two tokens "FROM" we know the next token is the table name, that's why we
          //  use "expect" ie. s1 to see if were looking for the next table name, we set it based on the current section of the query.
          //  Inputs:
          //      SQL: Actual query language statement
          //      idOption: What case to return the table name in.
          //
          //  (return):
          //      Result: the first table name in the FROM section, including any dotted prefixes.
          //
        static public string GetTableNameFromSQLEx([In] string SQL, Borland.Vcl.IDENTIFIEROption idOption)
        {
            string Result;
            Borland.Vcl.TSQLToken SQLToken, CurSection;
            int p; // position in SQL statement
            string s;


            Result = "";
            // Scanning is 1-based, so position 1 is the first character.
            p = 1; // start 'from' first character of sql
            CurSection = Borland.Vcl.TSQLToken.stUnknown;
            // Skips tokens until FROM, tracking section words so keyword context is correct; no
            // FROM gives an empty result.
            do
            {
                SQLToken = Borland.Vcl.Units.DBCommon.NextSQLTokenEx(SQL, ref p, out s, CurSection,
                    idOption);

                if ((SQLToken == Borland.Vcl.TSQLToken.stSelect) || (SQLToken == Borland.Vcl.TSQLToken.stFrom)
                     || (SQLToken == Borland.Vcl.TSQLToken.stWhere) ||
                     (SQLToken == Borland.Vcl.TSQLToken.stOrderBy) || (SQLToken == Borland.Vcl.TSQLToken.stGroupBy) ||
                     (SQLToken == Borland.Vcl.TSQLToken.stForUpdate) || (SQLToken == Borland.Vcl.TSQLToken.stHaving) ||
                     (SQLToken == Borland.Vcl.TSQLToken.stUnion) || (SQLToken == Borland.Vcl.TSQLToken.stPlan))
                { // section words
                    CurSection = SQLToken;
                }
            } while ((SQLToken != Borland.Vcl.TSQLToken.stFrom) && (SQLToken != Borland.Vcl.TSQLToken.stEnd)); // loop until we find 1st table name

            if (SQLToken == Borland.Vcl.TSQLToken.stFrom)
            {
                do
                {
                    SQLToken = Borland.Vcl.Units.DBCommon.NextSQLTokenEx(SQL, ref p, out s, CurSection, idOption);
                    if ((SQLToken == Borland.Vcl.TSQLToken.stSelect) || (SQLToken == Borland.Vcl.TSQLToken.stFrom)
                         || (SQLToken == Borland.Vcl.TSQLToken.stWhere)
                         || (SQLToken == Borland.Vcl.TSQLToken.stOrderBy) || (SQLToken == Borland.Vcl.TSQLToken.stGroupBy)
                         || (SQLToken == Borland.Vcl.TSQLToken.stForUpdate) || (SQLToken == Borland.Vcl.TSQLToken.stHaving)
                         || (SQLToken == Borland.Vcl.TSQLToken.stUnion) || (SQLToken == Borland.Vcl.TSQLToken.stPlan))
                    { // section words
                        CurSection = SQLToken;
                        continue;
                    } // if

                    // Quoted names come back as stValue, so they are accepted as table names too.
                    if (SQLToken == Borland.Vcl.TSQLToken.stTableName || SQLToken == Borland.Vcl.TSQLToken.stValue)
                    { /* table name */
                        // Drops a trailing ";" such as "FROM t;", leaving "t".
                        if (Borland.Vcl.Units.StrUtils.RightStr(s, 1) == ";")
                        {
                            s = Borland.Vcl.Units.StrUtils.LeftStr(s, (s?.Length ?? 0) - 1);
                        }

                        Result = Borland.Vcl.Units.SysUtils.Trim(s);
                        // NextSQLTokenEx leaves p on the dot after a qualifier, so each dot here
                        // joins the next part, e.g. "db.dbo.t" yields "db.dbo.t". Those later
                        // parts take the case set by idOption.
                        while ((p <= (SQL?.Length ?? 0)) && (SQL[p - 1] == '.' && SQLToken != Borland.Vcl.TSQLToken.stEnd))
                        { // skip past this, assume it is just extension of TableName - dataset or schema name .TableName
                            SQLToken = Borland.Vcl.Units.DBCommon.NextSQLTokenEx(SQL, ref p, out s, CurSection, idOption);
                            Result = Result+"."+s;
                        } // while

                        break;
                    } // if
                } while ((CurSection == Borland.Vcl.TSQLToken.stFrom) && (SQLToken != Borland.Vcl.TSQLToken.stTableName) &&
      (SQLToken != Borland.Vcl.TSQLToken.stEnd)); // if/do
            } // if
            return Result;
        } // GetTableNameFromSQLEx
        //
        //  Subroutine: CopyBuffer
        //
        //  Purpose:   copies a chunk of memory
        //
        //   Inputs:
        //      Source:  address pointer to copy from
        //      Len: how many bytes to copy
        //
        //   Outputs
        //      Dest:  address pointer to copy to
        //
        //
        static public void CopyBuffer(IntPtr Source, IntPtr Dest, uint Len)
        {
            int i;
            int stop;

            // Len is unsigned; with Len 0 the subtraction wraps and the cast gives -1, so the loop
            // copies nothing. Bytes go one at a time front to back, so overlapping ranges with
            // Dest after Source repeat data.
            stop = (int)(Len - 1);
            for (i = 0; i <= stop; i++)
            { /* for */
                System.Runtime.InteropServices.Marshal.WriteByte(Dest, i, System.Runtime.InteropServices.Marshal.ReadByte(Source, i));
            } // for
        } // CopyBuffer
        static public void InitializeBuffer(IntPtr Buffer, int Size, byte Value)
        {
            int i;
            int Stop;

            // Size 0 or negative writes nothing.
            Stop = Size - 1;
            for (i = 0; i <= Stop; i++)
            {
                System.Runtime.InteropServices.Marshal.WriteByte(Buffer, i, Value);
            } // for
        } // InitializeBuffer
          //
          //  Subroutine: EnsureInitialized
          //
          //  Purpose:   Unit initializer, run from the static constructor
          //
        static public void EnsureInitialized()
        {
        } // EnsureInitialized
    } // DBCommon
} // Borland.Vcl.Units
